// Stands in for EZ GUI's UIListItemContainer: a GameObject that is one item of a UIScrollList.
using UnityEngine;

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
}
