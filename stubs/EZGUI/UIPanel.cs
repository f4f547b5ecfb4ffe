// Stands in for EZ GUI's UIPanel: a panel a UIPanelManager shows and hides, with its transitions.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public EZTransitionList Transitions = new EZTransitionList();
}
