using GoogleAnalyticsTracker.Core;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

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

    public static class MyGoogleAnalytics
    {
        /// <summary>
        /// Hands a screen view to analytics. A failure is ignored, so the window that sends it
        /// opens whatever the send does.
        /// </summary>
        public static async Task SendView(string screenName)
        {
            try
            {
                using (var tracker = new Tracker(Application.ProductName))
                {
                    await tracker.TrackScreenviewAsync(screenName);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
