/*
 * A pet: its name and kind, its attributes, level and training, and the cell it stands on as
 * { cell id, column id }.
 */
using System;
using FrozenFramework.Patterns;

[Serializable]
public class PetMemento : IMemento
{
    public readonly string Name;
    public readonly PetType PetType;
    public readonly IMemento AttributeManagerMemento;
    public readonly IMemento LevelMemento;
    public readonly IMemento TrainMemento;
    public readonly int[] CellId;

    public PetMemento(string name, PetType petType, IMemento attributeManagerMemento, IMemento levelMemento, IMemento trainMemento, int[] cellId)
    {
        Name = name;
        PetType = petType;
        AttributeManagerMemento = attributeManagerMemento;
        LevelMemento = levelMemento;
        TrainMemento = trainMemento;
        CellId = cellId;
    }
}
