// Stand-in for the Twitter plugin reached through GameManager.FrozenTwitter: a follow or a post is
// printed and reported as done through the callbacks its owner gives.
using System;

public class FrozenTwitter
{
    private readonly Action _followed;
    private readonly Action _posted;

    /// <summary>
    /// followed and posted are called when a follow or a post is done (either may be null).
    /// </summary>
    public FrozenTwitter(Action followed, Action posted)
    {
        _followed = followed;
        _posted = posted;
    }

    public void Follow()
    {
        Console.WriteLine("[Twitter] follow: done");
        if (_followed != null)
        {
            _followed();
        }
    }

    public void PostMessage(string message)
    {
        Console.WriteLine("[Twitter] post: {0}", message);
        if (_posted != null)
        {
            _posted();
        }
    }
}
