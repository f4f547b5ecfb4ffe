/*
 * The saved game: the player, the paws, the grid with its objects, the pets, the save time, the
 * missions and the tutorial pointer, as GameLogic.CreateMemento gathers them.
 */
using System;
using System.Collections.Generic;
using FrozenFramework.Patterns;

[Serializable]
public class GameMemento : IMemento
{
    public readonly IMemento PlayerMemento;
    public readonly int Paws;
    public readonly long TotalPaws;
    public readonly IMemento GridMemento;
    public readonly IList<IMemento> EOMementos;
    public readonly IList<IMemento> PetsMementos;
    public readonly IMemento TimeManagerMemento;
    public readonly IMemento MissionManagerMemento;
    public readonly IMemento FingerMemento;

    public GameMemento(IMemento playerMemento, int paws, long totalPaws, IMemento gridMemento, List<IMemento> eoMementos,
                       IList<IMemento> petsMementos, IMemento timeManagerMemento, IMemento missionManagerMemento, IMemento fingerMemento)
    {
        PlayerMemento = playerMemento;
        Paws = paws;
        TotalPaws = totalPaws;
        GridMemento = gridMemento;
        EOMementos = eoMementos;
        PetsMementos = petsMementos;
        TimeManagerMemento = timeManagerMemento;
        MissionManagerMemento = missionManagerMemento;
        FingerMemento = fingerMemento;
    }
}
