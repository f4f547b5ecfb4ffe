/*
 * Looks up localized text for enum keys of type T. The first Get fixes the language, then builds a
 * cached enum-to-string table from a JSON text resource. A key missing from the table throws.
 */
using System;
using FrozenFramework;
using System.Collections;
using System.Collections.Generic;
using FrozenFramework.Utils;
using UnityEngine;
using MiniJSON;

namespace FrozenFramework.Localization
{
    public static class Strings<T>
    {
        private static IDictionary<T, string> _dictionary;
        private static readonly SystemLanguage DefaultLanguage = SystemLanguage.English;

        private static IDictionary<T, string> Dictionary
        {
            get
            {
                if (_dictionary == null)
                {
                    _dictionary = new Dictionary<T, string>();
                    // Reads the first asset under Resources/Strings; its JSON needs a "strings"
                    // object mapping each enum name to texts keyed by language names such as
                    // "English".
                    var content = Resources.LoadAll("Strings")[0] as TextAsset;
                    var data = Json.Deserialize(content.text) as Dictionary<string, object>;
                    var strings = (Dictionary<string, object>)data["strings"];
                    var language = MyLanguage.ToString();
                    foreach(var item in strings)
                    {
                        var languageDict = (Dictionary<string, object>) item.Value;
                        // Enum.Parse throws on a name that is not a member of T, and the indexer
                        // below throws when an entry lacks the language.
                        var key = (T)Enum.Parse(typeof(T), item.Key);
                        _dictionary[key] = languageDict[language].ToString();
                    }
                }

                return _dictionary;
            }
        }

        public static SystemLanguage? MyLanguage { get; private set; }
               
        public static string Get(T key)
        {            
            // This must run before Dictionary is read, because the table is built once for this
            // language; a French system, for example, falls back to English.
            if(MyLanguage == null)
            {
                MyLanguage = Application.systemLanguage;

                if(MyLanguage != SystemLanguage.Portuguese 
                    && MyLanguage != SystemLanguage.English)
                {
                    MyLanguage = DefaultLanguage;
                }
            }

            if (Dictionary.ContainsKey(key))
            {                
                return Dictionary[key];
            }
            else
            {                
                throw new Exception("localization error: need string: "+MyLanguage+"-"+key);
            }            
        }
    }
}
