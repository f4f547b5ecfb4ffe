// G1 through the host: with no save the intro goes straight to a new game; with a save it counts down,
// and Continue loads the save or a confirmed New Game clears it.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;
using static TestGame;

public class G1_IntroTests : IDisposable
{
    private readonly string _prefs = Path.Combine(Path.GetTempPath(), "md5-g1-" + Guid.NewGuid().ToString("N"));

    public G1_IntroTests()
    {
        TestGame.Start(_prefs);
    }

    public void Dispose()
    {
        Directory.Delete(_prefs, true);
    }

    /// <summary>Adopts the free pug as Rex; the app losing focus saves; the program starts again.</summary>
    private void SaveAndRestart()
    {
        Run("wait 0.2");
        Run(TestGame.Adopt("Pug", "Rex"));
        Run("pause");
        TestGame.Start(_prefs);
    }

    [Fact]
    public void G1_NoSave_GoesStraightToANewGame()
    {
        Run("wait 0.2");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal(0, GameLogic.Instance.Paws);
        Assert.Equal(1, GameLogic.Instance.Player.FreePets);
        Assert.Empty(GameLogic.Instance.Pets);
    }

    [Fact]
    public void G1_WithSave_CountsDownAndContinueLoadsIt()
    {
        SaveAndRestart();
        Run("wait 2");
        Assert.Equal("Intro", Application.loadedLevelName);
        Assert.Matches(@"""Continue \([34]\)""", HostProgram.Show("btn_Continue"));
        Run("press btn_Continue", "wait 1");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal("Rex", Assert.Single(GameLogic.Instance.Pets).Name);
    }

    [Fact]
    public void G1_WithSave_NewGameConfirmedStartsOver()
    {
        SaveAndRestart();
        Run("press btn_NewGame", "wait 1", "press Popup/RightButton", "wait 1");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Empty(GameLogic.Instance.Pets);
        Assert.Equal(1, GameLogic.Instance.Player.FreePets);
    }
}
