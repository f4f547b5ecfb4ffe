/*
 * Shows a localized string on a SpriteText when the object starts, first applying the character
 * size and font chosen for the current language. Size and font are skipped while
 * Strings.MyLanguage has no value, which holds until some Strings.Get call has run.
 */
using UnityEngine;


public class AutoSetString : MonoBehaviour {
	public StringsKeys _key;
	public Material _defaultMaterial;
	public TextAsset _defaultFont;

    public SystemLanguage[] _systemLanguages;
    public float[] _characterSizes;
	
	// Use this for initialization
	void Start () {
		
		SpriteText text = GetComponent<SpriteText>();

        if(Strings.MyLanguage.HasValue)
        for(int i = 0; i < _systemLanguages.Length; i++)
        {
            if(_systemLanguages[i] == Strings.MyLanguage.Value)
            {
                text.SetCharacterSize(_characterSizes[i]);
            }
        }

		if(Strings.MyLanguage.HasValue)
            ChangeFont(Strings.MyLanguage.Value);

        
		text.Text = Strings.Get(_key);
	}
	
	public void ChangeFont(SystemLanguage language)
	{
		TextAsset font = SpecialFonts.GetFont(language);
		Material material = SpecialFonts.GetMaterial(language);
		
		// If either asset is missing, both defaults are used together, so a font is never paired
		// with another language's material.
		if(font == null || material == null)
		{
			font = _defaultFont;
			material = _defaultMaterial;
		}
		
		SpriteText text = GetComponent<SpriteText>();
		
		text.SetFont(font, material);
	}
}
