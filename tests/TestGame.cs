// Test helper: starts the host afresh in this process, with the game's static state as a fresh process has it
// (tests run several games in one process).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using FrozenFramework.Localization;
using Host;
using UnityEngine;

public static class TestGame
{
    private static Dictionary<FieldInfo, object> _initialStatics;

    public static void Start(string prefsFolder, string serverFolder = null, SystemLanguage language = SystemLanguage.English)
    {
        FreshStatics();
        HostProgram.Setup(prefsFolder, serverFolder ?? prefsFolder, language);
    }

    /// <summary>Runs the input lines as the player types them.</summary>
    public static void Run(params string[] lines)
    {
        Array.ForEach(lines, line => HostProgram.Execute(line));
    }

    /// <summary>The input that adopts a breed from the pet shop under this name.</summary>
    public static string[] Adopt(string breed, string name)
    {
        return new[]
        {
            "press Menu/bn_PetShop", "press pm_Left/p_PetShop/sl_Scroll/li_" + breed + "/btn_Panel", "wait 1",
            "type PopupPetName/ps_Panel/tf_PetName " + name, "press PopupPetName/ps_Panel/btn_Ok"
        };
    }

    /// <summary>"tap X Y" or "drag ..." at the screen points of these world positions.</summary>
    public static string At(string command, params Vector3[] world)
    {
        return command + string.Concat(world.Select(w => Camera.main.WorldToScreenPoint(w)).Select(s => " " + (int)s.x + " " + (int)s.y));
    }

    /// <summary>What the action printed.</summary>
    public static string Output(Action action)
    {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }

    /// <summary>Rewrites the saved game in PlayerPrefs as GameLogic.SaveGame stores it (BinaryFormatter, Base64).</summary>
    public static void RewriteSave(Func<GameMemento, GameMemento> change)
    {
        var formatter = new BinaryFormatter();
        var saved = (GameMemento)formatter.Deserialize(new MemoryStream(Convert.FromBase64String(PlayerPrefs.GetString("SavedGame"))));
        var stream = new MemoryStream();
        formatter.Serialize(stream, change(saved));
        PlayerPrefs.SetString("SavedGame", Convert.ToBase64String(stream.ToArray()));
        PlayerPrefs.Save();
    }

    /// <summary>Notes each static field's initial value before any test runs.</summary>
    [ModuleInitializer]
    internal static void NoteStatics()
    {
        FreshStatics();
    }

    /// <summary>
    /// The first call notes each static field's initial value; later calls put it back (a copy of an array, a new
    /// instance of another object; delegates and values as they were).
    /// </summary>
    public static void FreshStatics()
    {
        var types = typeof(GameLogic).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .Concat(new[] { typeof(Strings2<StringsKeys>), typeof(MissionManager<MissionType, MissionEventType, RewardType>), typeof(PlayGameServices), typeof(GPGManager) });
        var fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (_initialStatics == null)
        {
            _initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null) is Array array ? array.Clone() : f.GetValue(null));
            return;
        }
        foreach (var pair in _initialStatics)
        {
            var value = pair.Value;
            bool same = value == null || value is ValueType || value is string || value is Delegate;
            pair.Key.SetValue(null, same ? value : value is Array array ? array.Clone() : Activator.CreateInstance(value.GetType(), true));
        }
    }
}
