using System;
using UnityEngine;
using System.Diagnostics;



/// <summary>
/// Debug helper.
/// 
/// Psuedo macros to highly reduce the debug stuff.
/// </summary>
namespace FrozenFramework.Utils
{
	/// <summary>
	/// Debug helper.
	/// 	
	/// 	Prettifying the debugging, no frills.
    ///     Marked conditional to be erased at compile 
    ///     not overloading the persone itself     
	/// </summary>
	public class FrozenDebug
    {
		/// <summary>
		/// Logs messages to the console, with a format string
		/// </summary>
        /// <param name="format">Format.</param>
        /// <param name="paramList">Parameter list.</param>
        [Conditional("DEBUG_LEVEL_LOG")]
        [Conditional("DEBUG_LEVEL_WARN")]
        [Conditional("DEBUG_LEVEL_ERROR")]
        public static void log(string format, params object[] paramList)
        {            
            UnityEngine.Debug.Log(String.Format(format, paramList));
        }   
		
		/// <summary>
		/// Prits warn messages to the console,
		/// useless for now.
		/// </summary>
		/// <param name="format">Format.</param>
		/// <param name="paramList">Parameter list.</param>
        [Conditional("DEBUG_LEVEL_WARN")]
        [Conditional("DEBUG_LEVEL_ERROR")]
        public static void warn(string format, params object[] paramList){
            UnityEngine.Debug.LogWarning(String.Format(format, paramList));
        }

		/// <summary>
		/// Logs error messages to the console.
		/// </summary>
		/// <param name="format">Format.</param>
		/// <param name="paramList">Parameter list.</param>
        [Conditional("DEBUG_LEVEL_ERROR")]
        public static void logError(string format, params object[] paramList){          
            UnityEngine.Debug.LogError(String.Format(format, paramList));
        }

        [Conditional("UNITY_EDITOR")]
        [Conditional("DEBUG_LEVEL_LOG")]
        public static void assert(bool condition){
            assert(condition, String.Empty, true);
        }
        
        [Conditional("UNITY_EDITOR")]
        [Conditional("DEBUG_LEVEL_LOG")]
        public static void assert(bool condition, string assertString){
            assert(condition, assertString, true);
        }
        
        [Conditional("UNITY_EDITOR")]
        [Conditional("DEBUG_LEVEL_LOG")]
        public static void assert(bool condition, string assertString, bool pauseOnFail){
            if (!condition){              
                UnityEngine.Debug.LogError("assert failed! " + assertString);
                if (pauseOnFail){      
                    UnityEngine.Debug.Break();
                }
            }
        }
    };
}   
