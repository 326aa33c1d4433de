// Stand-in for Microsoft.AppCenter (+Analytics, Crashes): it only logs what it is given.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) =>
            Console.WriteLine($"AppCenter: start {appSecret} with {string.Join(", ", services.Select(s => s.Name))}");

        public static void SetUserId(string userId) => Console.WriteLine($"AppCenter: user id {userId}");
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>
    /// Empty here; the real Analytics class offers TrackEvent.
    /// </summary>
    public static class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes { }
}
