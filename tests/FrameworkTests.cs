#define DEBUG_LEVEL_LOG
// The framework's jobs F1-F5 through its real classes and the example's entities, then its rules.
using System;
using System.IO;
using Example;
using FrozenFramework;
using FrozenFramework.Localization;
using FrozenFramework.Messaging;
using FrozenFramework.Utils;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    private enum OtherText { Goodbye, Hello, Missing }

    /// <summary>
    /// Engine.Reset clears the scene and sets the game clock back to 0 before the lamp is built, so
    /// step times in each fact count from zero.
    /// </summary>
    private static Lamp NewLamp()
    {
        Engine.Reset();
        return new GameObject("lamp").AddComponent<Lamp>();
    }

    [Fact]
    public void F1_MessageRoutedToStateStartsDelayedChangeThroughTimer()
    {
        var lamp = NewLamp();
        Assert.True(lamp.Machine.HandleMessage(new Telegram(null, lamp, "switch")));
        // The switch starts a delayed change. At 0.5 s the lamp is still off and at 1 s it is on;
        // a further 0.25 s step reads Lit as 0.25, counted from the change.
        Engine.Step(0.5f);
        Assert.IsType<LampOff>(lamp.Machine.CurrentState);
        Engine.Step(0.5f);
        Assert.IsType<LampOn>(lamp.Machine.CurrentState);
        Engine.Step(0.25f);
        Assert.Equal(0.25f, ((LampOn)lamp.Machine.CurrentState).Lit);
    }

    [Fact]
    public void F1_ImmediateChangeCancelsDelayedOne_UnknownMessageNotHandled()
    {
        var lamp = NewLamp();
        Assert.False(lamp.Machine.HandleMessage(new Telegram(null, lamp, "knock")));
        // The switch schedules a delayed change, and the direct ChangeState is expected to cancel
        // it; otherwise the 2 s step would replace the off state given here.
        lamp.Machine.HandleMessage(new Telegram(null, lamp, "switch"));
        var off = new LampOff();
        lamp.Machine.ChangeState(off);
        Engine.Step(2f);
        Assert.Same(off, lamp.Machine.CurrentState);
    }

    [Fact]
    public void F1_TimerCountsUpToTheTimeGivenAndFires()
    {
        int fired = 0;
        var timer = new Timer(() => fired++);
        timer.Start(1f, false);
        // Update returns the time counted so far: 0.5 of 1, with nothing fired yet. The next 0.5
        // reaches 1 and fires once.
        Assert.Equal((0.5f, 0), (timer.Update(0.5f), fired));
        timer.Update(0.5f);
        Assert.Equal(1, fired);
        // Declared apart from its assignment so that the callback can restart the very timer it
        // belongs to. Each 1 s update then fires again, taking the count from 1 to 3.
        Timer repeating = null;
        repeating = new Timer(() =>
        {
            fired++;
            repeating.Start(1f, true);
        });
        repeating.Start(1f, true);
        repeating.Update(1f);
        repeating.Update(1f);
        Assert.Equal(3, fired);
    }

    [Fact]
    public void F2_TelegramDispatchedToEntity()
    {
        var lamp = NewLamp();
        lamp.Machine.ChangeState(new LampOn());
        var wallSwitch = new GameObject("wall switch").AddComponent<GameEntity>();
        Assert.Contains("from wall switch", TestGame.Output(() => MessageDispatcher.Instance.DispatchMsg(wallSwitch, lamp, "switch")));
        Assert.IsType<LampOff>(lamp.Machine.CurrentState);
    }

    [Fact]
    public void F2_UnhandledAndUndeliverableMessagesAreReported()
    {
        var lamp = NewLamp();
        // Both failures print a line rather than throw: one for a receiver whose states don't
        // handle the message, one for a null receiver.
        Assert.Equal("Message not Handled", TestGame.Output(() => MessageDispatcher.Instance.DispatchMsg(null, lamp, "knock")));
        Assert.Equal("Receiver not found to deliver the message", TestGame.Output(() => MessageDispatcher.Instance.DispatchMsg(lamp, null, "switch")));
    }

    [Fact]
    public void F3_PoolRisesReturnsReusesByTypeAndDeactivatesAll()
    {
        var factory = ToyMaker.NewFactory();
        var ball = factory.RiseReusableObject(Shape.Ball);
        ball.Deactivate();
        Assert.Equal(0, factory.GetLiveNumberOfObjects(Shape.Ball));
        Assert.NotSame(ball, factory.RiseReusableObject(Shape.Cube));
        Assert.Same(ball, factory.RiseReusableObject(Shape.Ball));
        factory.DeactivateAll();
        Assert.Equal(0, factory.GetLiveNumberOfObjects(Shape.Ball) + factory.GetLiveNumberOfObjects(Shape.Cube));
        // Both objects wait in the unused list, and the empty result on the next line shows that
        // reading the list also empties it.
        Assert.Equal(2, factory.GetNotUsedObjects().Count);
        Assert.Empty(factory.GetNotUsedObjects());
    }

    /// <summary>Runs the check in the system language with the example's strings; the game's come back after it.</summary>
    private static void WithExampleStrings(SystemLanguage language, Action check)
    {
        Resources.Folder = Path.Combine(AppContext.BaseDirectory, "ExampleResources");
        try
        {
            Application.systemLanguage = language;
            check();
        }
        finally
        {
            // Kept in the finally block so later facts read the game's strings even when the check
            // fails.
            Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        }
    }

    [Fact]
    public void F4_StringInSystemLanguage()
    {
        WithExampleStrings(SystemLanguage.Portuguese, () => Assert.Equal("Olá", Strings<Text>.Get(Text.Hello)));
    }

    [Fact]
    public void F4_OtherLanguageFallsBackToEnglish_MissingKeyThrows()
    {
        WithExampleStrings(SystemLanguage.French, () =>
        {
            // With no French strings the class settles on English, and a key missing there throws
            // a plain Exception.
            Assert.Equal("Goodbye", Strings<OtherText>.Get(OtherText.Goodbye));
            Assert.Equal(SystemLanguage.English, Strings<OtherText>.MyLanguage);
            Assert.Throws<Exception>(() => Strings<OtherText>.Get(OtherText.Missing));
        });
    }

    [Fact]
    public void F5_HelpersAndDebug()
    {
        Engine.Reset();
        var root = new GameObject("root");
        var child = new GameObject("child");
        child.transform.parent = root.transform;
        // The third argument carries the state down to children. True turns the child off along
        // with the root; false turns only the root back on.
        FrozenHelper.EnableGO(root, false, true);
        Assert.False(child.activeSelf);
        FrozenHelper.EnableGO(root, true, false);
        Assert.True(root.activeSelf);
        Assert.False(child.activeSelf);
        Assert.Equal(Shape.Cube, FrozenHelper.ConvertStringToEnum<Shape>("Cube"));
        Assert.Equal(96, FrozenHelper.ConvertDPToPixels(48, 320));
        // The arguments fill the format string as string.Format does: {0} with 3 gives "3 toys".
        Assert.Contains("3 toys", TestGame.Output(() => FrozenDebug.log("{0} toys", 3)));
    }
}
