/*
 * Runs one on-screen pet: after a ten-frame startup delay, each frame decays its attributes and
 * training, shows or hides a fly effect by cleanliness and may blink, while the current IAction
 * reports when a new behaviour is needed. When an action finishes, either on every frame or on an
 * "AnimEnd" animation trigger, ChangeAction picks a walk target, partly from the _memory of
 * remembered cells for low needs. DestinationReached then starts the action that matches whatever
 * the pet stands on. Player commands and items are only stored as CommandAction or ForcedAction
 * and take over when DoCommandAction or DoForcedAction runs; snacks and scolds afterwards adjust
 * the Train item of the last command. Level, attributes, training and the closest grid cell are
 * saved and restored through mementos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FrozenFramework.Patterns;
using System;
using SmoothMoves;

public class Pet : MonoBehaviour, IOriginator
{
    #region Private Variables
    /// <summary>
    /// Saved and restored with the memento, and passed to the level-up effect queue in NewLevel.
    /// </summary>
    public PetType _petType;
    /// <summary>
    /// Set by RefreshMemory when a need gets its first remembered cell; ExpressionManagerUpdate
    /// consumes it on the next DestinationReached and shows the astonished face ahead of every
    /// other expression.
    /// </summary>
    bool _playAstonishedExpression = false;
    /// <summary>
    /// Number of frames Update waits before creating the first WalkAction; Action stays null until
    /// this reaches 0.
    /// </summary>
    int _firstUpdate = 10;
    /// <summary>
    /// Seconds left in the current blink window; it starts at 0, so the first BlinkManagerUpdate
    /// opens a window and may blink at once.
    /// </summary>
    float _blinkTime = 0;

    GameObject _fx_Level;
    GameObject _flyEffect;

    /// <summary>
    /// Remembered cells for each of the four needs in EssentialAttributes, filled by RefreshMemory
    /// and used oldest first by ChangeAction, which removes each entry it walks to.
    /// </summary>
    IDictionary<AttributeType, IList<V2<int>>> _memory = new Dictionary<AttributeType, IList<V2<int>>>
    {
        { AttributeType.Hunger, new List<V2<int>>() },
        { AttributeType.Thirst, new List<V2<int>>() },
        { AttributeType.Fun, new List<V2<int>>() },
        { AttributeType.Sleepiness, new List<V2<int>>() }
    };

    /// <summary>
    /// Built on first use of the PetSizeHelper property from this transform and Level.
    /// </summary>
    PetSizeHelper _petSizeHelper;
    /// <summary>
    /// Needs that ChangeAction weighs when choosing a remembered destination; their order settles
    /// ties at 0, as traced in ChangeAction.
    /// </summary>
    readonly AttributeType[] EssentialAttributes = { AttributeType.Hunger, AttributeType.Thirst, AttributeType.Fun, AttributeType.Sleepiness };
    #endregion

    #region Constructors
    public Pet()
    {
        // Level receives NewLevel as its level-up callback; SetMemento attaches it again after
        // restoring level state.
        AttributeManager = new AttributeManager();
        Level = new Level(NewLevel);
        Train = new Train();
    }
    #endregion

    #region Public Properties
    public string Name { get; set; }

    public Level Level { get; private set; }
    public Train Train { get; private set; }

    /// <summary>
    /// Written only by PlayAnim; CurrentAnimation is what CanDoExpression checks.
    /// </summary>
    public AnimationType LastAnimation { get; private set; }
    public AnimationType CurrentAnimation { get; private set; }

    public ExpressionType LastExpression { get; private set; }
    public ExpressionType CurrentExpression { get; private set; }

    /// <summary>
    /// Result of the last DoCommandAction, read by ReceiveSnack and ReceiveScold to reward or
    /// penalise training.
    /// </summary>
    public bool DoneCorrectAction { get; private set; }
    public Feedback DoneFeedback { get; private set; }

    SmoothMoves.BoneAnimation BoneAnimation { get; set; }
    public AttributeManager AttributeManager { get; private set; }

    public bool DesiredLastTime { get; set; }

    /// <summary>
    /// Training type of the last command issued; it outlives CommandAction, which DoCommandAction
    /// clears, so a later snack or scold still knows which Train item to adjust.
    /// </summary>
    TrainType CommandTrainType { get; set; }

    /// <summary>
    /// The running behaviour; Update, AnimEnd and ChangeAction query it, and each new action
    /// replaces it instead of being queued.
    /// </summary>
    IAction Action { get; set; }

    public IAction CommandAction { get; private set; }
    public bool HaveCommandAction { get { return CommandAction != null; } }
    /// <summary>
    /// The purchase DoForcedAction makes before running a bath or remedy; set by ReceiveBath and
    /// ReceiveRemedy.
    /// </summary>
    PawTradeType ForcedActionPawTradeType { get; set; }
    public IAction ForcedAction { get; private set; }
    public bool HaveForcedAction { get { return ForcedAction != null; } }

    GameObject FX_Level
    {
        get
        {
            if (_fx_Level == null)
            {
                // Created on first access 50 units above the pet and 10 units further along z,
                // then parented so it moves with the pet.
                _fx_Level = (GameObject)GameObject.Instantiate(GamePrefabs.Instance._fx_Level, transform.position + new Vector3(0, 50, 10), Quaternion.identity);
                _fx_Level.transform.parent = transform;
            }
            return _fx_Level;
        }
    }
    GameObject FlyEffect
    {
        get
        {
            if (_flyEffect == null)
            {
                // Created on first access 50 units above the pet but not parented; Reset is given
                // this pet.
                _flyEffect = (GameObject)GameObject.Instantiate(GamePrefabs.Instance._flyEffectPrefab, transform.position + new Vector3(0, 50, 0), Quaternion.identity);
                _flyEffect.name = _flyEffect.name.Replace("(Clone)", string.Empty);
                _flyEffect.GetComponent<FlyEffect>().Reset(this);
            }
            return _flyEffect;
        }
    }
    PetSizeHelper PetSizeHelper
    {
        get
        {
            if (_petSizeHelper == null)
            {
                _petSizeHelper = new PetSizeHelper(transform, Level);
            }
            return _petSizeHelper;
        }
    }
#endregion

    #region Start & Update
    void Start()
    {
        // The "Pet" child carries the bone animation; its user triggers are routed to UserTrigger,
        // which drives AnimEnd and PlayToy.
        BoneAnimation = transform.FindChild("Pet").GetComponent<SmoothMoves.BoneAnimation>();
        BoneAnimation.RegisterUserTriggerDelegate(UserTrigger);
        // Shifts the child by a random 0 to 0.01 units along Vector3.back, so pets standing at the
        // same spot get slightly different depths.
        transform.FindChild("Pet").transform.position += Vector3.back * UnityEngine.Random.value / 100f;

        PetSizeHelper.FixSize();
        // Reading FlyEffect here instantiates it; it starts hidden until Update finds cleaning
        // below 0.3.
        FlyEffect.SetActive(false);
    }
    void NewLevel()
    {
        // The level-up effect is not shown at once but queued with this pet's type; NewLevelPart2
        // runs when the queue reaches it.
        GameLogic.LevelUpEffect.Enqueue(_petType, NewLevelPart2);
    }
    void NewLevelPart2()
    {
        FX_Level.GetComponent<ParticleSystem>().Play();
        // Publishes a key built from the highest pet level, for example "MaxLevel12" at level 12.
        GameLogic.Publishers.Notify("MaxLevel" + GameLogic.Instance.MaxPetLevel);
        PetSizeHelper.NewLevel();

        // Once the highest level is 10 or more and the player has no name, the ranking prompt
        // opens, and it opens again on each later level-up until a name is set.
        if (GameLogic.Instance.MaxPetLevel >= 10 && string.IsNullOrEmpty(GameLogic.Instance.Player.PlayerName))
        {
            GameLogic.OptionsScript.RankingEvent();
        }
    }
    #endregion

    #region Triggers
    public void UserTrigger(UserTriggerEvent triggerEvent)
    {
        // Tags come from the animation's user triggers; any other tag is ignored.
        switch (triggerEvent.tag)
        {
            case "AnimEnd":
                AnimEnd();
                break;
            case "PlayToy":
                PlayToy();
                break;
        }
    }
    void AnimEnd()
    {
        try
        {
            // Only actions that end with their animation react here; actions updated every frame
            // are advanced from Update instead.
            if (Action.UpdateType == UpdateType.AnimEnd)
            {
                ChangeAction();
            }
        }
        catch
        {
        }
    }
    void PlayToy()
    {
        // Uses the environment object on the cell closest to the pet; the toy's sprite must sit
        // under a child named "Adjust", otherwise nothing plays.
        Cell underCell = Grid.Instance.GetClosestCell(transform.position.x, transform.position.y);
        IEnvironmentObject envObj = underCell.EnvironmentObject;
        if (underCell.EnvironmentObject != null)
        {
            Transform adjustTransform = envObj.MyTransform.FindChild("Adjust");
            if (adjustTransform != null)
            {
                GameObject toyGameObject = adjustTransform.FindChild("Sprite").gameObject;
                toyGameObject.animation.Play();
            }
        }
    }
    #endregion

    #region Action Managers
    void ChangeAction()
    {
        Cell closestCell = Grid.Instance.GetClosestCell(transform.position.x, transform.position.y);
        // Action.Update returns false once the action is finished; its argument is true when the
        // action belongs to an environment object but the closest cell no longer holds one.
        bool anotherAction = !Action.Update(Action.IsEOAction && closestCell.EnvironmentObject == null);
        if (anotherAction)
        {
            // A Pee or Poo value of exactly 0 comes first: the pet walks to the closest available
            // cell, where DestinationReached can start peeing or pooing; if no cell is found it
            // falls through to the need-based choice.
            if (AttributeManager[AttributeType.Pee].Value == 0 || AttributeManager[AttributeType.Poo].Value == 0)
            {
                IList<Cell> cells = Grid.Instance.GetClosestAvailableGrid(transform.position.x, transform.position.y, false, 1, 1);
                if (cells != null && cells.Count > 0)
                {
                    Action = new WalkAction(this, cells[0]);
                    return;
                }
            }

            // Looks for the lowest of the four needs that is below 0.5 and has at least one
            // remembered cell.
            float min = float.MaxValue;
            AttributeType? selectedMemory = null;
            foreach (AttributeType attribute in EssentialAttributes)
            {
                float value = AttributeManager[attribute].Value;
                if (value < min && _memory[attribute].Count > 0 && value < 0.5f)
                {
                    min = value;
                    // A zero value is replaced by a tiny positive random number, so a later need
                    // that is also at 0 still passes value < min; with several needs at 0, the
                    // last one in EssentialAttributes order normally wins.
                    if (min == 0)
                    {
                        min = UnityEngine.Random.value / 1000f;
                    }
                    selectedMemory = attribute;
                }
            }

            if (selectedMemory != null)
            {
                // Chance to ignore memory and wander: the need times 1.25, capped at 0.5. For
                // example 0.2 gives 0.25, 0.4 gives 0.5 and 0 gives 0, so the lower the need, the
                // more surely the pet heads to a remembered cell.
                float value = Mathf.Min(AttributeManager[selectedMemory.Value].Value * 0.5f / 0.4f, 0.5f);
                if (UnityEngine.Random.value < value)
                {
                    // While wandering there is also a 5% chance the pet queues a petting for
                    // itself when no forced action is pending; it still only runs through
                    // DoForcedAction.
                    if (ForcedAction == null && UnityEngine.Random.value < .05f)
                    {
                        ReceivePet();
                    }
                    Action = new WalkAction(this);
                }
                else
                {
                    Debug.Log("going for " + selectedMemory.Value);
                    // Takes the oldest remembered cell for that need and forgets it; RefreshMemory
                    // adds it back when the pet is near that cell again.
                    V2<int> v2 = _memory[selectedMemory.Value][0];
                    _memory[selectedMemory.Value].RemoveAt(0);
                    Action = new WalkAction(this, Grid.Instance.GetCell(v2));
                }
            }
            else
            {
                // No need qualifies, so the pet wanders with a WalkAction built without a target
                // cell.
                Action = new WalkAction(this);
            }
        }
    }
    void Update()
    {
        // Size is fixed on every frame, including the startup delay.
        PetSizeHelper.FixSize();

        // Nothing else runs during the first 10 frames; on the frame the counter reaches 0 the
        // first WalkAction is created, and that frame still returns early.
        if (_firstUpdate > 0)
        {
            _firstUpdate--;
            if (_firstUpdate == 0)
            {
                Action = new WalkAction(this);
            }
            return;
        }
        // Actions with UpdateType.EveryUpdate are checked each frame; AnimEnd-driven ones wait for
        // their trigger.
        if (Action.UpdateType == UpdateType.EveryUpdate)
        {
            ChangeAction();
        }

        // The fly effect shows below 0.3 cleaning and hides above it; at exactly 0.3 it keeps its
        // current state, and a running BathAction hides it.
        const float MIN_FLY_VALUE = 0.3f;
        var cleaningValue = AttributeManager[AttributeType.Cleaning].Value;
        var bathAction = Action is BathAction;
        if (cleaningValue < MIN_FLY_VALUE && !FlyEffect.activeInHierarchy && !bathAction)
        {
            FlyEffect.SetActive(true);
        }
        else if ((cleaningValue > MIN_FLY_VALUE && FlyEffect.activeInHierarchy) || bathAction)
        {
            FlyEffect.SetActive(false);
        }

        // Attribute and training decay both use real frame time.
        AttributeManager.Update(Time.deltaTime);
        Train.Update(Time.deltaTime);

        BlinkManagerUpdate(Time.deltaTime);
    }

    /// <summary>
    /// Records environment objects in the cells around the pet: columns x-1 to x+1 clamped to the
    /// grid's column range, and rows y-1 to y+1 clamped to 0 and CellsInColumns - 1. For example,
    /// at (5, 0) it scans columns 4 to 6 and rows 0 to 1.
    /// </summary>
    public void RefreshMemoryAround()
    {
        Cell closestCell = Grid.Instance.GetClosestCell(transform.position.x, transform.position.y);
        V2<int> id = closestCell.V2;
        int maxX = Mathf.Min(Grid.Instance.Columns.RightIndex, id.X + 1);
        int endY = Mathf.Min(Constants.CellsInColumns, id.Y + 2);
        for (int lx = Mathf.Max(Grid.Instance.Columns.LeftIndex, id.X - 1); lx <= maxX; lx++)
        {
            for (int ly = Mathf.Max(0, id.Y - 1); ly < endY; ly++)
            {
                RefreshMemory(Grid.Instance.GetCell(lx, ly));
            }
        }
    }
    void PrintMemory()
    {
        // Logs how many cells are remembered for each need.
        foreach (var memory in _memory)
        {
            Debug.Log(memory.Key + "-" + memory.Value.Count);
        }
    }
    void RefreshMemory(Cell cell)
    {
        var id = cell.V2;
        // Only objects whose action type maps to an attribute are remembered.
        if (cell.EnvironmentObject != null && Constants.ActionTypeToAttributeType.ContainsKey(cell.EnvironmentObject.ActionType))
        {
            var envWithQuantity = cell.EnvironmentObject as IQuantity;
            // An object with a quantity of 0 is not added, and an entry already stored for that
            // cell stays in place.
            if(envWithQuantity != null && envWithQuantity.Quantity == 0)
            {
                return; // hack
            }

            AttributeType attributeType = Constants.ActionTypeToAttributeType[cell.EnvironmentObject.ActionType];
            // The first remembered cell for a need sets the astonished flag, which is shown on the
            // next DestinationReached.
            if (_memory[attributeType].Count == 0)
            {
                _playAstonishedExpression = true;
            }
            IList<V2<int>> mem = _memory[attributeType];
            bool exists = false;
            // Linear scan so each cell is kept once per need; entries match on equal X and Y.
            foreach (V2<int> iid in mem)
            {
                if (iid.X == id.X && iid.Y == id.Y)
                {
                    exists = true;
                    break;
                }
            }
            if (exists)
            {
                return;
            }
            mem.Add(id);
        }
    }


    /// <summary>
    /// Chooses and starts the next action from where the pet stands. A usable environment object
    /// sets the matching action and animation; otherwise low Pee, Poo or Health may start that
    /// action, and anything else walks on.
    /// </summary>
    public void DestinationReached()
    {
        Cell closestCell = Grid.Instance.GetClosestCell(transform.position.x, transform.position.y);
        if (closestCell.EnvironmentObject != null)
        {
            if (closestCell.EnvironmentObject.CanUse)
            {
                switch (closestCell.EnvironmentObject.ActionType)
                {
                    case ActionType.Sleep:
                        PlayAnim(AnimationType.Sleep);
                        Action = new SleepAction(this, closestCell.EnvironmentObject);
                        break;
                    case ActionType.Eat:
                        PlayAnim(AnimationType.Eat);
                        Action = new EatAction(this, closestCell.EnvironmentObject);
                        break;
                    case ActionType.Drink:
                        PlayAnim(AnimationType.Drink);
                        Action = new DrinkAction(this, closestCell.EnvironmentObject);
                        break;
                    case ActionType.Play:
                        PlayAnim(AnimationType.Play);
                        Action = new PlayAction(this, closestCell.EnvironmentObject);
                        break;
                    default:
                        Action = new WalkAction(this);
                        break;
                }
            }
            else
            {
                Action = new WalkAction(this);
            }
        }
        else if (AttributeManager[AttributeType.Pee].Value < .1f && UnityEngine.Random.value < (1 - AttributeManager[AttributeType.Pee].Value * .05f))
        {
            // Reached only when Pee is below 0.1, with a chance of 1 - Pee * 0.05; for example
            // 0.08 gives 0.996, so peeing is almost certain once the threshold is crossed. Poo
            // below works the same way.
            PlayAnim(AnimationType.Pee);
            Action = new PeeAction(this);
        }
        else if (AttributeManager[AttributeType.Poo].Value < .1f && UnityEngine.Random.value < (1 - AttributeManager[AttributeType.Poo].Value * .05f))
        {
            PlayAnim(AnimationType.Poo);
            Action = new PooAction(this);

            // Ends the poo after 4 seconds if it is still running.
            StartCoroutine(ForceStopPoo());
        }
        else if (AttributeManager[AttributeType.Health].Value < .2f && UnityEngine.Random.value < .5f - (AttributeManager[AttributeType.Health].Value * 2.5f))
        {
            // Sickness needs Health below 0.2 and a chance of 0.5 - Health * 2.5: 0.5 at 0, 0.25
            // at 0.1, and near 0 just under 0.2.
            PlayAnim(AnimationType.Sick);
            Action = new SickAction(this);
        }
        else
        {
            Action = new WalkAction(this);
        }

        // Every branch assigns Action, so Start runs on the newly chosen action; the expression is
        // picked after the animation, so CanDoExpression already sees the new one.
        Action.Start();
        ExpressionManagerUpdate();
    }
    IEnumerator ForceStopPoo()
    {
        yield return new WaitForSeconds(4);
        // Acts only if the pet is still in a PooAction; it then takes the same path as an AnimEnd
        // trigger.
        if (Action != null && Action.GetType() == typeof(PooAction))
        {
            AnimEnd();
        }
    }

    //*Command actions
    public void Sit()
    {
        // Command setters only store the command and drop any pending forced action; nothing
        // happens until DoCommandAction.
        CommandAction = new SitAction(this);
        CommandTrainType = TrainType.Sit;
        ForcedAction = null;
    }
    public void LayDown()
    {
        CommandAction = new LayDownAction(this);
        CommandTrainType = TrainType.LayDown;
        ForcedAction = null;
    }
    public void PlayDead()
    {
        CommandAction = new PlayDeadAction(this);
        CommandTrainType = TrainType.PlayDead;
        ForcedAction = null;
    }
    public void GiveMeFiveAction()
    {
        CommandAction = new GiveMeFiveAction(this);
        CommandTrainType = TrainType.GiveFive;
        ForcedAction = null;
    }
    public void DoCommandAction()
    {
        // Captured before CommandAction is cleared below, so the feedback request still names the
        // requested command; it is null when none was pending.
        var toDo = CommandAction == null ? null : CommandAction.ToString();
        StopExpression(CurrentExpression);
        DoneFeedback = Feedback.None;
        if (HaveCommandAction)
        {
            float obedience = AttributeManager[AttributeType.Obedience].Value;
            // Obeys with a chance of (Obedience + training percent) / 2. For example, obedience
            // 0.6 and the trick trained to 40% give 0.5; success awards CorrectActionMax XP.
            if (UnityEngine.Random.value < (obedience + Train[CommandTrainType].Percent) / 2f)
            {
                Action = CommandAction;
                Action.Start();
                DoneCorrectAction = true;
                Level.XP += Constants.RewardXp[RewardXPType.CorrectActionMax];
            }
            else
            {
                int rewardXp = 0;
                // Otherwise one of the four tricks is picked at random, since Range excludes 4. If
                // it happens to match the command it still counts as correct, but earns that
                // trick's own reward instead of CorrectActionMax.
                int rnd = UnityEngine.Random.Range(0, 4);
                switch (rnd)
                {
                    case 0:
                        Action = new GiveMeFiveAction(this);
                        rewardXp = Constants.RewardXp[RewardXPType.CorrectGiveFive];
                        break;
                    case 1:
                        Action = new LayDownAction(this);
                        rewardXp = Constants.RewardXp[RewardXPType.CorrectLayDown];
                        break;
                    case 2:
                        Action = new PlayDeadAction(this);
                        rewardXp = Constants.RewardXp[RewardXPType.CorrectPlayDead];
                        break;
                    case 3:
                        Action = new SitAction(this);
                        rewardXp = Constants.RewardXp[RewardXPType.CorrectSit];
                        break;
                }
                // Start runs before the type comparison, so a wrong trick is still performed.
                Action.Start();
                if (Action.GetType() == CommandAction.GetType())
                {
                    DoneCorrectAction = true;
                    Level.XP += rewardXp;
                }
                else
                {
                    DoneCorrectAction = false;
                }
            }
            // The command is used up whether or not it was obeyed; CommandTrainType still points
            // at it for the snack or scold that follows.
            CommandAction = null;
        }
        else
        {
            // With no pending command the pet sits, and the result counts as incorrect.
            DoneCorrectAction = false;
            Action = new SitAction(this);
        }
        GameLogic.Instance.RequestFeedback(this, toDo, Action.ToString());
    }
    //*Forced actions
    public bool IsRemedyForced
    {
        get { return ForcedAction is RemedyAction; }
    }
    public bool DoForcedAction()
    {
        StopExpression(CurrentExpression);
        // A PetAction needs no purchase; other forced actions run only if PawTradeManager.Buy
        // succeeds, and short-circuiting means Buy is not called for petting.
        if (HaveForcedAction && (ForcedAction is PetAction || GameLogic.Instance.PawTradeManager.Buy(ForcedActionPawTradeType)))
        {
            Action = ForcedAction;
            Action.Start();
            if (Action is BathAction)
            {
                // The bath and remedy mission events count only when the stat, read after Start,
                // is at or below 0.75.
                if (AttributeManager[AttributeType.Cleaning].Value <= 0.75f)
                {
                    GameLogic.MissionManager.Update(MissionEventType.Gave_Bath);
                }
                PlayAnim(AnimationType.Bath);
            }
            else if (Action is RemedyAction)
            {
                if(AttributeManager[AttributeType.Health].Value <= 0.75f)
                {
                    GameLogic.MissionManager.Update(MissionEventType.Gave_Remedy);
                }
                
                PlayAnim(AnimationType.Jump);
            }
            else if (Action is PetAction)
            {
                PlayAnim(AnimationType.Idle);
            }
            // Cleared after a successful run as well, so each forced action runs at most once.
            ForcedAction = null;
            return true;
        }
        // A missing or unpaid forced action is discarded, not retried.
        ForcedAction = null;
        return false;
    }
    public void ReceivePet()
    {
        // Petting replaces any pending command and forced action, and costs nothing when
        // DoForcedAction runs it.
        ForcedAction = new PetAction(this);
        CommandAction = null;
    }
    public void ReceiveSnack()
    {
        // Nothing happens if the snack cannot be bought.
        if (GameLogic.Instance.PawTradeManager.Buy(PawTradeType.GiveSnack))
        {
            DoneFeedback = Feedback.Positive;
            // A correct action adds 1 to the trick's training and reports its mission event; a
            // wrong one subtracts 2. TrainItem clamps both results to 0..MaxValue.
            if (DoneCorrectAction)
            {
                Train[CommandTrainType].Value++;
                switch (CommandTrainType)
                {
                    case TrainType.GiveFive:
                        GameLogic.MissionManager.Update(MissionEventType.Trained_GiveFive);
                        break;
                    case TrainType.LayDown:
                        GameLogic.MissionManager.Update(MissionEventType.Trained_LayDown);
                        break;
                    case TrainType.PlayDead:
                        GameLogic.MissionManager.Update(MissionEventType.Trained_PlayDead);
                        break;
                    case TrainType.Sit:
                        GameLogic.MissionManager.Update(MissionEventType.Trained_Sit);
                        break;
                }
                GameLogic.SoundManager.CorrectFeedback_FX.PlayFX();
            }
            else
            {
                GameLogic.SoundManager.WrongFeedback_FX.PlayFX();
                Train[CommandTrainType].Value -= 2;
            }
        }
    }
    public void ReceiveScold()
    {
        // A scold needs no purchase; it takes 2 off training only when the last command was done
        // correctly, and plays the positive sound otherwise.
        DoneFeedback = Feedback.Negative;
        if (DoneCorrectAction)
        {
            GameLogic.SoundManager.WrongFeedback_FX.PlayFX();
            Train[CommandTrainType].Value -= 2;
        }
        else
        {
            GameLogic.SoundManager.CorrectFeedback_FX.PlayFX();
        }
    }
    public void ReceiveBath(BathType bathType)
    {
        // The bath type fixes what DoForcedAction will buy; an unknown type throws before
        // ForcedAction or CommandAction change.
        switch (bathType)
        {
            case BathType.Soap:
                ForcedActionPawTradeType = PawTradeType.GiveSoap;
                break;
            case BathType.Shampoo:
                ForcedActionPawTradeType = PawTradeType.GiveShampoo;
                break;
            case BathType.ShampooPro:
                ForcedActionPawTradeType = PawTradeType.GiveShampooPro;
                break;
            default:
                throw new ArgumentOutOfRangeException("bathType");
        }
        ForcedAction = new BathAction(this, bathType);
        CommandAction = null;
    }
    public void ReceiveRemedy(RemedyType remedyType)
    {
        // As in ReceiveBath, the remedy type selects the purchase, and an unknown type throws
        // before any pending action is replaced.
        switch (remedyType)
        {
            case RemedyType.Vitamin:
                ForcedActionPawTradeType = PawTradeType.GiveVitamin;
                break;
            case RemedyType.Pill:
                ForcedActionPawTradeType = PawTradeType.GivePill;
                break;
            case RemedyType.Antibiotic:
                ForcedActionPawTradeType = PawTradeType.GiveAntibiotic;
                break;
            default:
                throw new ArgumentOutOfRangeException("remedyType");
        }
        ForcedAction = new RemedyAction(this, remedyType);
        CommandAction = null;
    }
    #endregion

    #region Animation
    public void PlayAnim(AnimationType animationType)
    {
        // LastAnimation and CurrentAnimation are updated first, so the CanDoExpression check below
        // already sees the new animation.
        LastAnimation = CurrentAnimation;
        CurrentAnimation = animationType;

        // Leaving the pee animation first snaps back to "stand" before the new clip starts.
        if (LastAnimation == AnimationType.Pee)
        {
            BoneAnimation.Play("stand");
        }
        if (!CanDoExpression)
        {
            StopExpression(CurrentExpression);
        }
        // Play switches at once while CrossFade blends from the current clip; Sleep, Poo, Drink
        // and Play reset rotation to 0, and Eat turns the pet 180 degrees about Y.
        switch (animationType)
        {
            case AnimationType.Stand:
                BoneAnimation.CrossFade("stand");
                break;
            case AnimationType.Walk:
                BoneAnimation.Play("walk");
                break;
            case AnimationType.Idle:
                BoneAnimation.CrossFade("idle");
                break;
            case AnimationType.GiveFive:
                BoneAnimation.CrossFade("givepaw");
                break;
            case AnimationType.Sit:
                BoneAnimation.CrossFade("sit");
                break;
            case AnimationType.Sleep:
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                BoneAnimation.Play("sleep");
                break;
            case AnimationType.Bath:
                BoneAnimation.CrossFade("shampoo");
                break;
            case AnimationType.Run:
                BoneAnimation.Play("run");
                break;
            case AnimationType.PlayDead:
                BoneAnimation.CrossFade("playdead");
                break;
            case AnimationType.Poo:
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                BoneAnimation.CrossFade("poo");
                break;
            case AnimationType.Sick:
                BoneAnimation.Play("remedy");
                break;
            case AnimationType.Jump:
                BoneAnimation.Play("jump");
                break;
            case AnimationType.Eat:
                transform.localRotation = Quaternion.Euler (0, -180, 0);
                BoneAnimation.CrossFade("eat");
                break;
            case AnimationType.Pee:
                BoneAnimation.Play("pee");
                break;
            case AnimationType.Drink:
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                BoneAnimation.CrossFade("drink");
                break;
            case AnimationType.LayDown:
                BoneAnimation.CrossFade("laydown");
                break;
            case AnimationType.Play:
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                BoneAnimation.Play("play");
                break;
        }
    }
    void ExpressionManagerUpdate()
    {
        // Checks run in priority order and the first that fires wins; most are a 50% coin flip.
        // For example, at Happiness 0.95 with no earlier match, Happy shows half the time and
        // Cheerful otherwise.
        if (_playAstonishedExpression)
        {
            _playAstonishedExpression = false;
            RefreshExpression(ExpressionType.Astonished);
            return;
        }
        if (AttributeManager[AttributeType.Health].Value < 0.2f && UnityEngine.Random.value < 0.5f)
        {
            RefreshExpression(ExpressionType.Sick);
            return;
        }
        if (AttributeManager[AttributeType.Fun].Value < 0.2f && UnityEngine.Random.value < 0.5f)
        {
            RefreshExpression(ExpressionType.Bored);
            return;
        }
        if (AttributeManager[AttributeType.Happiness].Value < 0.2f && UnityEngine.Random.value < 0.5f)
        {
            RefreshExpression(ExpressionType.Sad);
            return;
        }
        if (AttributeManager[AttributeType.Cleaning].Value < 0.2f && UnityEngine.Random.value < 0.5f)
        {
            RefreshExpression(ExpressionType.Angry);
            return;
        }
        if (AttributeManager[AttributeType.Sleepiness].Value < 0.1f && UnityEngine.Random.value < 0.5f)
        {
            RefreshExpression(ExpressionType.Sleep);
            return;
        }
        if (AttributeManager[AttributeType.Happiness].Value > 0.7f && UnityEngine.Random.value < 0.5f)
        {
            RefreshExpression(ExpressionType.Happy);
            return;
        }
        if (AttributeManager[AttributeType.Happiness].Value > 0.9f)
        {
            RefreshExpression(ExpressionType.Cheerful);
            return;
        }
        // When nothing matches, the current expression is stopped.
        RefreshExpression(ExpressionType.None);
    }
    void RefreshExpression(ExpressionType expressionType)
    {
        // StopExpression leaves CurrentExpression unchanged, so the stopped type stays recorded
        // until the next PlayExpression.
        if (!CanDoExpression || expressionType == ExpressionType.None)
        {
            StopExpression(CurrentExpression);
        }
        else
        {
            PlayExpression(expressionType);
        }
    }
    public void StopExpression(ExpressionType expressionType)
    {
        // Types without a case, such as None, stop nothing.
        switch (expressionType)
        {
            case ExpressionType.Angry:
                BoneAnimation.Stop("face_angry");
                break;
            case ExpressionType.Astonished:
                BoneAnimation.Stop("face_astonished");
                break;
            case ExpressionType.Bored:
                BoneAnimation.Stop("face_bored");
                break;
            case ExpressionType.Cheerful:
                BoneAnimation.Stop("face_cheerful");
                break;
            case ExpressionType.Dead:
                BoneAnimation.Stop("face_dead");
                break;
            case ExpressionType.Happy:
                BoneAnimation.Stop("face_happy");
                break;
            case ExpressionType.Sad:
                BoneAnimation.Stop("face_sad");
                break;
            case ExpressionType.Sick:
                BoneAnimation.Stop("face_sick");
                break;
            case ExpressionType.Sleep:
                BoneAnimation.Stop("face_sleep");
                break;
            case ExpressionType.Stand:
                BoneAnimation.Stop("face_stand");
                break;
        }
    }
    public void PlayExpression(ExpressionType expressionType)
    {
        // The previous expression is recorded even when the new type has no matching clip.
        LastExpression = CurrentExpression;
        CurrentExpression = expressionType;
        switch (expressionType)
        {
            case ExpressionType.Angry:
                BoneAnimation.Play("face_angry");
                break;
            case ExpressionType.Astonished:
                BoneAnimation.Play("face_astonished");
                break;
            case ExpressionType.Bored:
                BoneAnimation.Play("face_bored");
                break;
            case ExpressionType.Cheerful:
                BoneAnimation.Play("face_cheerful");
                break;
            case ExpressionType.Dead:
                BoneAnimation.Play("face_dead");
                break;
            case ExpressionType.Happy:
                BoneAnimation.Play("face_happy");
                break;
            case ExpressionType.Sad:
                BoneAnimation.Play("face_sad");
                break;
            case ExpressionType.Sick:
                BoneAnimation.Play("face_sick");
                break;
            case ExpressionType.Sleep:
                BoneAnimation.Play("face_sleep");
                break;
            case ExpressionType.Stand:
                BoneAnimation.Play("face_stand");
                break;
        }
    }
    void BlinkManagerUpdate(float dt)
    {
        // Each 3-second window gives one 14% chance to blink, so blinks come about every 21
        // seconds on average.
        if (_blinkTime <= 0)
        {
            _blinkTime = 3f;
            if (UnityEngine.Random.value < .14f)
            {
                Blink();
            }
        }
        _blinkTime -= dt;
    }

    bool CanDoExpression
    {
        // Facial expressions and blinks only show while walking, running or idle.
        get { return CurrentAnimation == AnimationType.Walk || CurrentAnimation == AnimationType.Run || CurrentAnimation == AnimationType.Idle; }
    }
    public void Blink()
    {
        if (CanDoExpression)
        {
            BoneAnimation.Play("blink");
        }
    }
    #endregion

    #region IOriginator Members
    public void SetMemento(IMemento memento)
    {
        // The cast throws if another memento type is passed.
        PetMemento petMemento = (PetMemento)memento;
        _petType = petMemento.PetType;
        Level.SetMemento(petMemento.LevelMemento);
        AttributeManager.SetMemento(petMemento.AttributeManagerMemento);
        Train.SetMemento(petMemento.TrainMemento);

        // Reattaches the level-up callback once level state has been restored.
        Level.NewLevelAction = NewLevel;

        // CellId holds the cell index first and the column index second, matching CreateMemento,
        // so index [1] selects the column.
        transform.position = Grid.Instance.Columns[petMemento.CellId[1]].Cells[petMemento.CellId[0]].Position;
    }

    /// <summary>
    /// Saves the pet's position as its closest grid cell, so on restore the pet snaps to that
    /// cell's position.
    /// </summary>
    public IMemento CreateMemento()
    {
        IMemento attributeManagerMemento = AttributeManager.CreateMemento();
        IMemento levelMemento = Level.CreateMemento();
        IMemento trainMemento = Train.CreateMemento();
        Cell closestCell = Grid.Instance.GetClosestCell(transform.position.x, transform.position.y);

        return new PetMemento(Name, _petType, attributeManagerMemento, levelMemento, trainMemento, new int[] { closestCell.Id, closestCell.Column.Id });
    }
    #endregion
}
