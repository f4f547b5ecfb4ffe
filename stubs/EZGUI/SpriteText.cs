// Stands in for EZ GUI's SpriteText: a text label with its character size and font.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public float characterSize = 1f;

    private TextAsset _font;
    private Material _material;

    public string Text { get; set; } = "";

    public void SetCharacterSize(float size)
    {
        characterSize = size;
    }

    public void SetFont(TextAsset font, Material material)
    {
        _font = font;
        _material = material;
    }
}
