// Stands in for EZ GUI's transition data (EZTransitionList, EZTransition, AnimParams): the positions a panel's transitions move between.
using UnityEngine;

public class EZTransitionList
{
    public EZTransition[] list = new EZTransition[0];
}

public class EZTransition
{
    public AnimParams[] animParams = new AnimParams[0];
}

public class AnimParams
{
    public Vector3 vec;
    public Vector3 vec2;
}
