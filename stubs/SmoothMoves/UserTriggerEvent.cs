// Stands in for SmoothMoves' UserTriggerEvent and UserTriggerDelegate: a user trigger a bone animation clip fires, by its tag.
namespace SmoothMoves
{
    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

    public class UserTriggerEvent
    {
        public string tag;
    }
}
