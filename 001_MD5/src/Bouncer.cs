/*
 * Restarts the SingleFX on the scene object named by _fx_ToPlay, stopping it first so it replays
 * from the start.
 */
using UnityEngine;
using FrozenFramework.Game;

public class Bouncer : MonoBehaviour
{
    public string _fx_ToPlay;
    
    public void Bounce()
    {
        SingleFX fx = GameObject.Find(_fx_ToPlay).GetComponent<SingleFX>();
        fx.StopFX();
        fx.PlayFX();
    }
}
