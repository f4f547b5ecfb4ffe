// Stands in for EZ GUI's UIPanelManager: holds its child panels and shows one at a time.
// The first child panel is shown at the start; after the first frame's Start calls the others are hidden.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
    public enum MENU_DIRECTION
    {
        Forwards,
        Backwards
    }

    private UIPanel _current;
    private bool _othersHidden;

    public UIPanel CurrentPanel
    {
        get
        {
            if (_current == null)
            {
                _current = FindPanel(null);
            }
            return _current;
        }
    }

    public void BringIn(string panelName)
    {
        var panel = FindPanel(panelName);
        if (panel == null)
        {
            Debug.Log("UIPanelManager " + name + ": no panel " + panelName);
            return;
        }
        if (CurrentPanel != null && CurrentPanel != panel)
        {
            CurrentPanel.gameObject.SetActive(false);
        }
        _current = panel;
        panel.gameObject.SetActive(true);
    }

    public void BringIn(string panelName, MENU_DIRECTION direction)
    {
        BringIn(panelName);
    }

    /// <summary>The child panel of that name, or the first child panel when the name is null.</summary>
    private UIPanel FindPanel(string panelName)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var panel = transform.GetChild(i).GetComponent<UIPanel>();
            if (panel != null && (panelName == null || panel.name == panelName))
            {
                return panel;
            }
        }
        return null;
    }

    void Update()
    {
        if (_othersHidden)
        {
            return;
        }
        _othersHidden = true;
        var current = CurrentPanel;
        for (int i = 0; i < transform.childCount; i++)
        {
            var panel = transform.GetChild(i).GetComponent<UIPanel>();
            if (panel != null && panel != current)
            {
                panel.gameObject.SetActive(false);
            }
        }
    }
}
