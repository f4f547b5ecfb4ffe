// G28: every text the game shows comes from Resources/Strings.json through Strings.Get, one English entry a key.
using System;
using System.IO;
using System.Text.Json;
using Xunit;

public class G28_StringsTests
{
    [Fact]
    public void G28_EveryKeyReadsItsEnglishTextFromTheStringsFile()
    {
        // Strings.json is read from the test run's base directory. A missing file, or a root
        // without a "strings" property, throws before any key is checked.
        using var file = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Strings.json")));
        var strings = file.RootElement.GetProperty("strings");
        // Each enum value needs an entry named exactly as the value, with non-blank English text.
        // Strings.Get must return that same text.
        foreach (StringsKeys key in Enum.GetValues(typeof(StringsKeys)))
        {
            Assert.True(strings.TryGetProperty(key.ToString(), out var entry), key + " has no entry");
            string english = entry.GetProperty("English").GetString();
            Assert.False(string.IsNullOrWhiteSpace(english), key + " has no English text");
            Assert.Equal(english, Strings.Get(key));
        }
    }
}
