/*
 * Strings passes calls through to Strings2 for StringsKeys. SpecialFonts loads, per language, the
 * first Material and the first TextAsset found in a Resources folder named after that language,
 * and caches each result for later calls.
 */
using System.Collections.Generic;

using MiniJSON;

using UnityEngine;
using System;

using FrozenFramework.Localization;


public static class Strings
{
    public static SystemLanguage? MyLanguage { get { return Strings2<StringsKeys>.MyLanguage; } }

    public static String Get(StringsKeys key) { return Strings2<StringsKeys>.Get(key); }
}


public static class SpecialFonts
{
	private static IDictionary<SystemLanguage, Material> Materials = new Dictionary<SystemLanguage, Material>();
	private static IDictionary<SystemLanguage, TextAsset> TextAssets = new Dictionary<SystemLanguage, TextAsset>();
	
	public static Material GetMaterial(SystemLanguage language)
	{
		if(!Materials.ContainsKey(language))
		{
			UnityEngine.Object[] assets = Resources.LoadAll (language.ToString(), typeof (Material));
			// A missing asset is cached as null, so callers must test for null and the folder is
			// not searched again.
			Materials[language] = (assets == null) || (assets.Length == 0) ? null : (Material)assets[0];
		}
		
		return Materials[language];
	}
	
	public static TextAsset GetFont(SystemLanguage language)
	{
		if(!TextAssets.ContainsKey(language))
		{
			UnityEngine.Object[] assets = Resources.LoadAll (language.ToString(), typeof (TextAsset));
			TextAssets[language] = (assets == null) || (assets.Length == 0) ? null : (TextAsset)assets[0];
		}
		
		return TextAssets[language];
	}
}
