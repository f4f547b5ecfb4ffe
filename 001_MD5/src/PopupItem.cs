/*
 * Holds an immutable popup description: a title, content, and up to three labelled buttons plus a
 * close callback. A button's label is looked up through Strings only when its action is non-null,
 * so a null action leaves that label null. The shorter constructors fill unused buttons with
 * Text_Free and a null action.
 */
using System;
using FrozenFramework;

public class PopupItem
{
    public PopupItem(String title, String content,
        StringsKeys leftLabel, Action leftAction,
        StringsKeys centerLabel, Action centerAction,
        StringsKeys rightLabel, Action rightAction,
        Action closedAction)
    {
        Title = title;
        Content = content;

        LeftAction = leftAction;
        // With a null action this key is never looked up, so any placeholder key works there.
        if (LeftAction != null)
            LeftLabel = Strings.Get(leftLabel);

        CenterAction = centerAction;
        if (CenterAction != null)
            CenterLabel = Strings.Get(centerLabel);

        RightAction = rightAction;
        if (rightAction != null)
            RightLabel = Strings.Get(rightLabel);

        ClosedAction = closedAction;
    }

    /// <summary>
    /// Two-button form: the center slot is passed a null action, so CenterLabel stays null.
    /// </summary>
    public PopupItem(String title, String content,
        StringsKeys leftLabel, Action leftAction,
        StringsKeys rightLabel, Action rightAction,
        Action closedAction) :
            this(title, content,
            leftLabel, leftAction,
            StringsKeys.Text_Free, null,
            rightLabel, rightAction,
            closedAction)
    { ;}

    /// <summary>
    /// One-button form: the left and right actions are null, so only CenterLabel is filled.
    /// </summary>
    public PopupItem(String title, String content,
        StringsKeys centerLabel, Action centerAction,
        Action closedAction) :
            this(title, content,
            StringsKeys.Text_Free, null,
            centerLabel, centerAction,
            StringsKeys.Text_Free, null,
            closedAction)
    { ;}

    public String Title { get; private set; }
    public String Content { get; private set; }

    public String LeftLabel { get; private set; }
    public String CenterLabel { get; private set; }
    public String RightLabel { get; private set; }

    public Action LeftAction { get; private set; }
    public Action CenterAction { get; private set; }
    public Action RightAction { get; private set; }

    public Action ClosedAction { get; private set; }
}
