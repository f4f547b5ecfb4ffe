/*
 * The move icon of the GamePlay scene: it registers itself as GameLogic.MoveIcon, shows over the
 * object being placed or moved while Enable holds it, and hides on Disable.
 */
using UnityEngine;

public class MoveIcon : MonoBehaviour
{
    private IEnvironmentObject _eo;

    private void Start()
    {
        GameLogic.MoveIcon = this;
        Disable();
    }

    public void Enable(IEnvironmentObject eo)
    {
        _eo = eo;
        gameObject.SetActive(true);
        Update();
    }

    public void Disable()
    {
        _eo = null;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (_eo != null)
        {
            transform.position = _eo.MyTransform.position + new Vector3(0f, 0f, -1f);
        }
    }
}
