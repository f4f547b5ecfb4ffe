/*
 * A pooled object's name, position and rotation (Euler angles) as plain numbers, and its pool
 * type.
 */
using System;
using FrozenFramework.Patterns;
using UnityEngine;

[Serializable]
public class BasicMemento : IMemento
{
    public readonly string Name;
    public readonly float X;
    public readonly float Y;
    public readonly float Z;
    public readonly float RotationX;
    public readonly float RotationY;
    public readonly float RotationZ;
    public readonly ReusableObjectType Type;

    public BasicMemento(string name, Vector3 position, Vector3 eulerAngles, ReusableObjectType type)
    {
        Name = name;
        X = position.x;
        Y = position.y;
        Z = position.z;
        RotationX = eulerAngles.x;
        RotationY = eulerAngles.y;
        RotationZ = eulerAngles.z;
        Type = type;
    }
}
