/*
 * Central registry of audio players. The constructor looks up one scene object per effect, plus
 * one for music, by exact name, keeps the component each carries and exposes it as a read-only
 * property. ForceStop then silences every effect at once. MultipleLoopFX entries are shared,
 * counted sounds, SingleFX and RandomSingleFX entries are one-shots, and the SuperSingleFX
 * level-up sound reaches Music through GameLogic.SoundManager. Construct this only once all these
 * objects are active in the loaded scene.
 */
using UnityEngine;

public class SoundManager {

    public SoundManager()
    {
        // Every line needs an active scene object of that exact name. GameObject.Find returns null
        // otherwise, so the chained GetComponent throws and construction stops. A found object
        // lacking the requested component leaves that property null instead.
        Music = GameObject.Find("Music").GetComponent<AudioSource>();
        Bath_FX = GameObject.Find("Bath_FX").GetComponent<MultipleLoopFX>();
        Drink_FX = GameObject.Find("Drink_FX").GetComponent<MultipleLoopFX>() ;
        Jump_FX = GameObject.Find("Jump_FX").GetComponent<MultipleLoopFX>() ;
        // Poo_FX is a SingleFX, while the sounds around it are MultipleLoopFX, so ForceStop stops
        // it with StopFX.
        Poo_FX = GameObject.Find("Poo_FX").GetComponent<SingleFX>() ;
        Pee_FX = GameObject.Find("Pee_FX").GetComponent<MultipleLoopFX>() ;
        Sick_FX = GameObject.Find("Sick_FX").GetComponent<MultipleLoopFX>() ;
        Sleep_FX = GameObject.Find("Sleep_FX").GetComponent<MultipleLoopFX>() ;
        Eat_FX = GameObject.Find("Eat_FX").GetComponent<MultipleLoopFX>();
        Fill_FX = GameObject.Find("Fill_FX").GetComponent<SingleFX>();
        Clean_FX = GameObject.Find("Clean_FX").GetComponent<MultipleLoopFX>();
        Cash_FX = GameObject.Find("Cash_FX").GetComponent<SingleFX>();
        JumpCoin_FX = GameObject.Find("JumpCoin_FX").GetComponent<SingleFX>();
        Error_FX = GameObject.Find("Error_FX").GetComponent<SingleFX>();
        Button_FX = GameObject.Find("Button_FX").GetComponent<SingleFX>();
        Star_FX = GameObject.Find("Star_FX").GetComponent<SingleFX>();
        // LevelUp_FX is the only SuperSingleFX, which mutes Music while it plays.
        LevelUp_FX = GameObject.Find("LevelUp_FX").GetComponent<SuperSingleFX>();
        Frog_FX = GameObject.Find("Frog_FX").GetComponent<SingleFX>();  
        Hedgehog_FX = GameObject.Find ("Hedgehog_FX").GetComponent<SingleFX>();      
        Ball_FX = GameObject.Find("Ball_FX").GetComponent<SingleFX>();
        Duck_FX = GameObject.Find ("Duck_FX").GetComponent<SingleFX>();      
        Bear_FX = GameObject.Find ("Bear_FX").GetComponent<SingleFX>();      
        WrongFeedback_FX = GameObject.Find("WrongFeedback_FX").GetComponent<SingleFX>();
        CorrectFeedback_FX = GameObject.Find("CorrectFeedback_FX").GetComponent<SingleFX>();     
        ConstructEndDrag_FX = GameObject.Find("ConstructEndDrag_FX").GetComponent<SingleFX>();      
        ConstructSelectObject_FX = GameObject.Find("ConstructSelectObject_FX").GetComponent<SingleFX>();      
        ConstructStartDrag_FX = GameObject.Find("ConstructStartDrag_FX").GetComponent<SingleFX>();
        // Fly_FX and Talk_FX pick a random clip each time they play.
        Fly_FX = GameObject.Find("Fly_FX").GetComponent<RandomSingleFX>();      
        Talk_FX = GameObject.Find("Talk_FX").GetComponent<RandomSingleFX>();      
    }

    #region Public SoundFX

    /// <summary>
    /// Set only by the constructor. Each property's type decides which stop method ForceStop calls
    /// on it.
    /// </summary>
    public MultipleLoopFX Bath_FX { get; private set; }
    public MultipleLoopFX Drink_FX { get; private set; }
    public MultipleLoopFX Jump_FX { get; private set; }
    public SingleFX Poo_FX { get; private set; }
    public MultipleLoopFX Pee_FX { get; private set; }
    public MultipleLoopFX Sick_FX { get; private set; }
    public MultipleLoopFX Sleep_FX { get; private set; }
    public MultipleLoopFX Eat_FX { get; private set; }
    public MultipleLoopFX Clean_FX { get; private set; }
    public SingleFX Fill_FX { get; private set; }
    public SingleFX Cash_FX { get; private set; }
    public SingleFX Error_FX { get; private set; }
    public SingleFX JumpCoin_FX { get; private set; }
    public SingleFX Button_FX { get; private set; }
    public SingleFX Star_FX { get; private set; }
    public SuperSingleFX LevelUp_FX { get; private set; }
    public SingleFX Bear_FX { get; private set; }
    public SingleFX Frog_FX { get; private set; } 
    public SingleFX Hedgehog_FX { get; private set; }
    public SingleFX Ball_FX { get; private set; }
    public SingleFX Duck_FX { get; private set; }
    public SingleFX WrongFeedback_FX { get; private set; }
    public SingleFX CorrectFeedback_FX { get; private set; }
    public SingleFX ConstructEndDrag_FX { get; private set; }
    public SingleFX ConstructSelectObject_FX { get; private set; }
    public SingleFX ConstructStartDrag_FX { get; private set; }
    public RandomSingleFX Fly_FX { get; private set; }
    public RandomSingleFX Talk_FX { get; private set; }

    #endregion

    #region Public Music

    /// <summary>
    /// A plain AudioSource whose volume SuperSingleFX writes directly.
    /// </summary>
    public AudioSource Music { get; private set; }

    #endregion

    #region Public Methods

    /// <summary>
    /// Stops all 28 effects but leaves Music playing. The eight MultipleLoopFX entries use
    /// ForceStop, which also zeroes their caller count, so the next PlayFX starts playback again.
    /// The others use StopFX. A null property throws at its line and skips the rest.
    /// </summary>
    public void ForceStop()
    {
        Bath_FX.ForceStop();
        Drink_FX.ForceStop();
        Jump_FX.ForceStop();
        Poo_FX.StopFX();
        Cash_FX.StopFX();
        JumpCoin_FX.StopFX();
        Error_FX.StopFX();
        Button_FX.StopFX();
        Star_FX.StopFX();
        LevelUp_FX.StopFX();
        Pee_FX.ForceStop();
        Sick_FX.ForceStop();
        Sleep_FX.ForceStop();
        Eat_FX.ForceStop();
        Fill_FX.StopFX();
        Clean_FX.ForceStop();
        CorrectFeedback_FX.StopFX();
        WrongFeedback_FX.StopFX();
        Frog_FX.StopFX();
        Duck_FX.StopFX();
        Hedgehog_FX.StopFX();
        Ball_FX.StopFX();
        Bear_FX.StopFX();
        ConstructEndDrag_FX.StopFX();
        ConstructSelectObject_FX.StopFX();
        ConstructStartDrag_FX.StopFX();
        Fly_FX.StopFX();
        Talk_FX.StopFX();
    }

    #endregion
}
