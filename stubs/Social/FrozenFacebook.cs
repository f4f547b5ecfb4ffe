// Stand-in for the Facebook plugin reached through GameManager.FrozenFacebook: a feed post is
// printed and reported as done through the callback its owner gives.
using System;

public class FrozenFacebook
{
    private readonly Action<string> _completed;

    /// <summary>
    /// completed is called with the posted message when a feed post is done (may be null).
    /// </summary>
    public FrozenFacebook(Action<string> completed)
    {
        _completed = completed;
    }

    public void ShowFeedDialog(string name, string picture, string link, string caption, string description)
    {
        Console.WriteLine("[Facebook] post {0}: {1} ({2}, {3}, {4})", name, description, caption, link, picture);
        if (_completed != null)
        {
            _completed(description);
        }
    }
}
