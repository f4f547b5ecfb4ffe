/*
 * The tutorial pointer's tracks, each state as its number.
 */
using System;
using FrozenFramework.Patterns;

[Serializable]
public class FingerMemento : IMemento
{
    public readonly int PeeState;
    public readonly int PooState;
    public readonly int CoinState;
    public readonly int FillState;
    public readonly int GameState;

    /// <summary>
    /// The five numbers are stored in parameter order with no range check, and since all are ints,
    /// swapping two arguments still compiles and files a state under the wrong track.
    /// </summary>
    public FingerMemento(int peeState, int pooState, int coinState, int fillState, int gameState)
    {
        PeeState = peeState;
        PooState = pooState;
        CoinState = coinState;
        FillState = fillState;
        GameState = gameState;
    }
}
