// Stands in for EZ GUI's UIPanelTab: a radio button that brings in its panel when pressed.
public class UIPanelTab : UIRadioBtn
{
    public UIPanelManager panelManager;
    public UIPanel panel;

    protected override void OnPressed()
    {
        base.OnPressed();
        if (panelManager != null && panel != null)
        {
            panelManager.BringIn(panel.name);
        }
    }
}
