// Stands in for EZ GUI's PackedSprite: a sprite with named animations that play for their length (or loop), a colour and a hidden flag.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
    /// <summary>The sprite's animations (set by whoever builds the sprite).</summary>
    public UVAnimation[] animations = new UVAnimation[0];
    public float width;
    public float height;

    private int _curAnimIndex = -1;
    private bool _animating;
    private float _animTime;
    private bool _hidden;
    private Color _color = new Color(1f, 1f, 1f, 1f);

    public Color Color
    {
        get { return _color; }
    }

    public int CurAnimIndex
    {
        get { return _curAnimIndex; }
    }

    public void SetColor(Color color)
    {
        _color = color;
    }

    public UVAnimation GetCurAnim()
    {
        return _curAnimIndex >= 0 && _curAnimIndex < animations.Length ? animations[_curAnimIndex] : null;
    }

    public bool IsAnimating()
    {
        return _animating;
    }

    public void PlayAnim(string name)
    {
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i].name == name)
            {
                PlayAnim(i);
                return;
            }
        }
    }

    public void PlayAnim(int index)
    {
        if (index < 0 || index >= animations.Length)
        {
            return;
        }
        _curAnimIndex = index;
        _animTime = 0f;
        _animating = true;
    }

    /// <summary>Stops the animation and shows the static frame: no current animation.</summary>
    public void RevertToStatic()
    {
        _animating = false;
        _curAnimIndex = -1;
    }

    public void Hide(bool hide)
    {
        _hidden = hide;
    }

    public bool IsHidden()
    {
        return _hidden;
    }

    void Update()
    {
        var anim = GetCurAnim();
        if (!_animating || anim == null)
        {
            return;
        }
        _animTime += Time.deltaTime;
        if (!anim.loop && _animTime >= anim.length)
        {
            _animating = false;
        }
    }
}
