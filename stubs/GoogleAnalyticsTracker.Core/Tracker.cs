// Analytics stand-in: NOT the GoogleAnalyticsTracker.Core package, which no registry here serves.
// A plain library with only the members that Chrono.MyGoogleAnalytics calls; it sends nothing and
// keeps the screen views it is handed, in ScreenViews.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GoogleAnalyticsTracker.Core
{
    public class Tracker : IDisposable
    {
        public static readonly List<string> ScreenViews = new List<string>();

        private readonly string _applicationName;

        public Tracker(string applicationName)
        {
            _applicationName = applicationName;
        }

        public Task TrackScreenviewAsync(string screenName)
        {
            lock (ScreenViews)
            {
                ScreenViews.Add(_applicationName + "/" + screenName);
            }
            return Task.CompletedTask;
        }

        public void Dispose()
        {
        }
    }
}
