/*
 * Holds localized text for the enum type T, loaded once from the first TextAsset under a Resources
 * folder named Strings. The JSON holds a "strings" object that maps each enum member name to an
 * object of language name to text.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

using MiniJSON;


namespace FrozenFramework.Localization
{
    public static class Strings2<T>
    {
        private static IDictionary<T, String> _dictionary = null;

        private static readonly SystemLanguage DefaultLanguage = SystemLanguage.English;

        public static SystemLanguage? MyLanguage { get; private set; }

        private static IDictionary<T, String> Dictionary
        {
            get
            {
                // Built only once, so later language changes never reload the table.
                if (_dictionary == null)
                {
                    _dictionary = new Dictionary<T, string>();

                    string text = (Resources.LoadAll("Strings")[0] as TextAsset).text;
                    IDictionary<String, object> jsonData = (IDictionary<String, object>)Json.Deserialize(text);

                    IDictionary<String, object> data = (IDictionary<String, object>)jsonData["strings"];

                    string myLanguage = MyLanguage.ToString();
                    string defaultLanguage = DefaultLanguage.ToString();

                    foreach (String key in data.Keys)
                    {
                        IDictionary<String, object> line = (IDictionary<String, object>)data[key];

						// A JSON key that is not a member name of T makes Enum.Parse throw.
						T id = (T)Enum.Parse(typeof(T), key);

                        // Falls back to English when the current language is absent or empty, e.g.
                        // {"English":"Play","German":""} with German gives "Play"; a line without
                        // English throws.
                        _dictionary[id] = line.ContainsKey(myLanguage) && (line[myLanguage].ToString().Length > 0) ?
                                                            line[myLanguage].ToString() :
                                                            line[defaultLanguage].ToString();
                    }
                }
                return _dictionary;
            }
        }

        public static String Get(T key)
        {
            // Must run before Dictionary is first read, so the table is built for the system
            // language.
            if (!MyLanguage.HasValue) MyLanguage = Application.systemLanguage;

            if (Dictionary.ContainsKey(key))
            {
                return (Dictionary[key]);
            }
            else
            {
				throw new Exception("localization error: need string: " + MyLanguage.Value + "-" + key);
            }
        }
    }
}
