/*
 * Lists two event categories, AppEvent and UserAction, and nothing else.
 */
namespace ZapDreamBoxLibrary
{
    public enum CategoryEvent
    {
        AppEvent,
        UserAction,
    }
}
