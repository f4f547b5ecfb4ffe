/*
 * The framework's own prefs store, for the keys the game keeps apart from its plain prefs (the
 * no-ads flag and the saved game's backup). It keeps them in PlayerPrefs.
 */
using UnityEngine;

public static class FrozenPlayerPrefs
{
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
