/*
 * Sizes a pet by its level: from 60% of its full size at level 1 it grows evenly to its full size
 * at Constants.MaxGrowLevel and stays there. The pet grows when NewLevel is called (after the
 * level-up effect), and FixSize keeps it at that size.
 */
using UnityEngine;

public class PetSizeHelper
{
    private const float FirstLevelSize = 0.6f;

    private readonly Transform _transform;
    private readonly Level _level;
    private readonly Vector3 _fullScale;
    private float _size;

    public PetSizeHelper(Transform transform, Level level)
    {
        _transform = transform;
        _level = level;
        _fullScale = transform.localScale;
        NewLevel();
    }

    public void FixSize()
    {
        _transform.localScale = _fullScale * _size;
    }

    public void NewLevel()
    {
        float grown = (Mathf.Min(_level.CurrentLevel, Constants.MaxGrowLevel) - 1f) / (Constants.MaxGrowLevel - 1f);
        _size = FirstLevelSize + (1f - FirstLevelSize) * grown;
        FixSize();
    }
}
