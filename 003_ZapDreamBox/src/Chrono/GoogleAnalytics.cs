using GoogleAnalyticsTracker.Core;
using System.Net.Http;

namespace Chrono
{
    /// <summary>
    /// Main is the only screen name this enum defines.
    /// </summary>
    public enum ScreenName
    {
        Main
    }
    public enum CategoryEvent
    {
        AppEvent,
        UserAction
    }
}
