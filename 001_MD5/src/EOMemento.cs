/*
 * A placed object: its kind and the highest column and cell ids it covers (X, Y), plus what its
 * kind keeps: the quantity of bowls, beds, toys and the bone, the toy or obstacle kind, the
 * boundary flag of obstacles and the name on a gravestone. What a kind does not keep stays at its
 * default.
 */
using System;
using FrozenFramework.Patterns;

[Serializable]
public class EOMemento : IMemento
{
    public readonly EOType EOType;
    public readonly int X;
    public readonly int Y;
    public readonly float Quantity;
    public readonly ToyType ToyType;
    public readonly ObstacleType ObstacleType;
    public readonly bool IsBoundaryObstacle;
    public readonly string Name;

    public EOMemento(EOType eoType, int x, int y)
    {
        EOType = eoType;
        X = x;
        Y = y;
    }

    public EOMemento(EOType eoType, int x, int y, float quantity) : this(eoType, x, y)
    {
        Quantity = quantity;
    }

    public EOMemento(EOType eoType, int x, int y, string name) : this(eoType, x, y)
    {
        Name = name;
    }

    public EOMemento(EOType eoType, ToyType toyType, int x, int y, float quantity) : this(eoType, x, y, quantity)
    {
        ToyType = toyType;
    }

    public EOMemento(EOType eoType, ObstacleType obstacleType, bool isBoundaryObstacle, int x, int y) : this(eoType, x, y)
    {
        ObstacleType = obstacleType;
        IsBoundaryObstacle = isBoundaryObstacle;
    }
}
