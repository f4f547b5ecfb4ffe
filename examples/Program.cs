/*
 * Exercises the framework's parts in turn: a Lamp entity whose state machine moves between LampOff
 * and LampOn, first through direct HandleMessage calls and then through MessageDispatcher; a pool
 * of Toy objects made by ToyMaker; localized strings for a chosen system language; and the helper
 * and debug calls. Main moves time forward itself with Engine.Step, so delayed state changes land
 * only after enough steps.
 */
#define DEBUG_LEVEL_ERROR
#define DEBUG_LEVEL_LOG
// The framework's short example: each public call once, printing what it did (jobs F1-F5).
using System;
using FrozenFramework;
using FrozenFramework.FiniteStateMachine;
using FrozenFramework.Localization;
using FrozenFramework.Messaging;
using FrozenFramework.ReusableObject;
using FrozenFramework.Utils;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// A lamp: an entity whose finite state machine (Off, On) runs every frame.
    /// </summary>
    public class Lamp : GameEntity
    {
        public FiniteStateMachine<Lamp> Machine { get; private set; }

        /// <summary>
        /// Unity runs Awake inside AddComponent on an active object, so Main can reach Machine
        /// right after creating the lamp; every lamp starts in LampOff.
        /// </summary>
        private void Awake()
        {
            Machine = new FiniteStateMachine<Lamp>(this);
            Machine.ChangeState(new LampOff());
        }

        private void Update()
        {
            Machine.Update(Time.deltaTime);
        }

        public override bool HandleMessage(Telegram msg)
        {
            return Machine.HandleMessage(msg);
        }
    }

    /// <summary>
    /// Off: "switch" turns the lamp on after a second of warming up.
    /// </summary>
    public class LampOff : GameState<Lamp>
    {
        public override void OnEnter(Lamp lamp) { Console.WriteLine("F1 {0}: enter Off at t={1}", lamp.name, Time.realtimeSinceStartup); }
        public override void OnExit(Lamp lamp) { Console.WriteLine("F1 {0}: exit Off at t={1}", lamp.name, Time.realtimeSinceStartup); }
        public override void OnExecute(Lamp lamp, float timeElapsed) { }
        public override void OnFixedUpdate(Lamp lamp) { }

        /// <summary>
        /// Only switch is taken; any other message, such as the knock in Main, returns false and
        /// leaves the state as it was. The change to On is asked with a one-second delay, so it
        /// does not happen here.
        /// </summary>
        public override bool OnMessage(Lamp lamp, Telegram msg)
        {
            if (msg.Msg != "switch")
            {
                return false;
            }
            Console.WriteLine("F1 {0}: Off got \"switch\", On in 1 s", lamp.name);
            lamp.Machine.ChangeState(new LampOn(), 1f);
            return true;
        }
    }

    /// <summary>
    /// On: counts its lit time; "switch" turns the lamp off at once.
    /// </summary>
    public class LampOn : GameState<Lamp>
    {
        /// <summary>
        /// A fresh LampOn is made on every switch-on, so Lit starts at zero and counts only the
        /// current lit stretch, which OnExit prints.
        /// </summary>
        public float Lit;

        public override void OnEnter(Lamp lamp) { Console.WriteLine("F1 {0}: enter On at t={1}", lamp.name, Time.realtimeSinceStartup); }
        public override void OnExit(Lamp lamp) { Console.WriteLine("F1 {0}: exit On after {1} s lit", lamp.name, Lit); }
        public override void OnExecute(Lamp lamp, float timeElapsed) { Lit += timeElapsed; }
        public override void OnFixedUpdate(Lamp lamp) { }

        public override bool OnMessage(Lamp lamp, Telegram msg)
        {
            if (msg.Msg != "switch")
            {
                return false;
            }
            // Sender.name is read here, so a switch reaching On needs a sender; the wall switch
            // gives one, while the telegrams sent first carry null and only ever reach Off, which
            // never reads it.
            Console.WriteLine("F2 {0}: On got \"switch\" from {1}", lamp.name, msg.Sender.name);
            lamp.Machine.ChangeState(new LampOff());
            return true;
        }
    }

    public enum Shape { Ball, Cube }

    /// <summary>
    /// A pooled toy; deactivating it hands it back to its factory.
    /// </summary>
    public class Toy : IReusableObject<Shape>
    {
        /// <summary>
        /// Shared by every Toy of every shape and raised before use, so ids run 1, 2, 3 in creation
        /// order; a toy handed back by the pool keeps its id.
        /// </summary>
        private static int _made;
        private ReusableObjectsFactory<Shape> _factory;

        public Toy(Shape type, ReusableObjectsFactory<Shape> factory)
        {
            Type = type;
            _factory = factory;
            Id = ++_made;
        }

        public int Id { get; private set; }
        public Shape Type { get; private set; }
        public bool IsActive { get; private set; }

        public void Activate() { IsActive = true; }

        public void Deactivate()
        {
            IsActive = false;
            _factory.DownReusableObject(this);
        }
    }

    /// <summary>
    /// Makes the toys for a factory.
    /// </summary>
    public class ToyMaker : ICreateReusableObject<Shape>
    {
        public ReusableObjectsFactory<Shape> Factory;

        /// <summary>
        /// Each toy gets the Factory field as it stands, so that field must be set before the
        /// factory rises any toy; NewFactory sets it before returning the factory.
        /// </summary>
        public IReusableObject<Shape> Create(Shape type) { return new Toy(type, Factory); }

        public static ReusableObjectsFactory<Shape> NewFactory()
        {
            var maker = new ToyMaker();
            maker.Factory = new ReusableObjectsFactory<Shape>(maker);
            return maker.Factory;
        }
    }

    /// <summary>
    /// The keys of the example's Resources/Strings/Example.json.
    /// </summary>
    public enum Text { Hello, Goodbye }

    public static class Program
    {
        public static void Main()
        {
            // F1: two states, a delayed change through the FSM's Timer, a routed message
            var lamp = new GameObject("lamp").AddComponent<Lamp>();
            // Sent straight to the machine, with no dispatcher; LampOff does not take knock, so
            // its OnMessage returns false.
            var knock = new Telegram(null, lamp, "knock");
            Console.WriteLine("F1 \"knock\" handled: {0}", lamp.Machine.HandleMessage(knock));
            Console.WriteLine("F1 \"switch\" handled: {0}", lamp.Machine.HandleMessage(new Telegram(null, lamp, "switch")));
            // The change to On was asked with a one-second delay, so the print after this 0.5 s
            // step comes before it is due, and the one after two more steps, 1.5 s in all, comes
            // after it.
            Engine.Step(0.5f);
            Console.WriteLine("F1 t={0}: state {1}", Time.realtimeSinceStartup, lamp.Machine.CurrentState.GetType().Name);
            Engine.Step(0.5f);
            Engine.Step(0.5f);
            Console.WriteLine("F1 t={0}: state {1}", Time.realtimeSinceStartup, lamp.Machine.CurrentState.GetType().Name);

            // F2: a Telegram from a wall switch to the lamp through the dispatcher
            var wallSwitch = new GameObject("wall switch").AddComponent<GameEntity>();
            // Sent from a real entity, so LampOn has a sender name to print; its change back to
            // Off is asked without a delay.
            MessageDispatcher.Instance.DispatchMsg(wallSwitch, lamp, "switch");
            Console.WriteLine("F2 state now {0}", lamp.Machine.CurrentState.GetType().Name);

            // F3: rise, return, reuse, deactivate all
            var factory = ToyMaker.NewFactory();
            var ball = (Toy)factory.RiseReusableObject(Shape.Ball);
            ball.Activate();
            Console.WriteLine("F3 rose ball #{0}; live balls {1}", ball.Id, factory.GetLiveNumberOfObjects(Shape.Ball));
            ball.Deactivate();
            Console.WriteLine("F3 returned ball #{0}; live balls {1}", ball.Id, factory.GetLiveNumberOfObjects(Shape.Ball));
            // Rises the same shape after the ball was returned; the print compares the result with
            // the first ball to show whether the pool handed that one back.
            var again = (Toy)factory.RiseReusableObject(Shape.Ball);
            Console.WriteLine("F3 rose ball #{0} again (reused: {1})", again.Id, again == ball);
            factory.RiseReusableObject(Shape.Cube);
            factory.RiseReusableObject(Shape.Cube);
            Console.WriteLine("F3 live: balls {0}, cubes {1}", factory.GetLiveNumberOfObjects(Shape.Ball), factory.GetLiveNumberOfObjects(Shape.Cube));
            factory.DeactivateAll();
            Console.WriteLine("F3 after DeactivateAll: balls {0}, cubes {1}; {2} in the pool",
                factory.GetLiveNumberOfObjects(Shape.Ball), factory.GetLiveNumberOfObjects(Shape.Cube), factory.GetNotUsedObjects().Count);

            // F4: strings from Resources/Strings/Example.json in the system language
            Application.systemLanguage = SystemLanguage.Portuguese;
            // The language is set before the first Strings<Text> lookup, and MyLanguage is printed
            // beside the two strings to show which one was used.
            var hello = Strings<Text>.Get(Text.Hello);
            Console.WriteLine("F4 {0}: {1} / {2}", Strings<Text>.MyLanguage, hello, Strings<Text>.Get(Text.Goodbye));

            // F5: helpers and debug
            var root = new GameObject("root");
            var child = new GameObject("child");
            var leaf = new GameObject("leaf");
            // A three-level chain, so the print shows whether EnableGO reaches the grandchild as
            // well as the child.
            child.transform.parent = root.transform;
            leaf.transform.parent = child.transform;
            FrozenHelper.EnableGO(root, false, true);
            Console.WriteLine("F5 EnableGO(root, false, children): root {0}, child {1}, leaf {2}", root.activeSelf, child.activeSelf, leaf.activeSelf);
            // Turns the root back on alone; the print shows what stays off below it after the
            // previous call.
            FrozenHelper.EnableGO(root, true, false);
            Console.WriteLine("F5 EnableGO(root, true, alone): root {0}, child {1}, leaf {2}", root.activeSelf, child.activeSelf, leaf.activeSelf);
            Console.WriteLine("F5 \"Cube\" to enum: {0}", FrozenHelper.ConvertStringToEnum<Shape>("Cube"));
            // The same 48 dp at two densities, one twice the other, so the two results show how
            // the helper scales with dpi.
            Console.WriteLine("F5 48 dp: {0} px at 160 dpi, {1} px at 320 dpi", FrozenHelper.ConvertDPToPixels(48, 160), FrozenHelper.ConvertDPToPixels(48, 320));
            FrozenDebug.log("F5 FrozenDebug.log: {0} toys made", 3);
            FrozenDebug.warn("F5 FrozenDebug.warn: {0}", "careful");
            FrozenDebug.logError("F5 FrozenDebug.logError: {0}", "oops");
            // The condition is false on purpose, so the assert has a failing case to report.
            FrozenDebug.assert(1 + 1 == 3, "F5 FrozenDebug.assert: 1 + 1 is not 3", false);
        }
    }
}
