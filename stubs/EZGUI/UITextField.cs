// Stands in for EZ GUI's UITextField: an editable text field (the driver types into Text).
public class UITextField : AutoSpriteControlBase
{
    public string Text { get; set; } = "";
}
