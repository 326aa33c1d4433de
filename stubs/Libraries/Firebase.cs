// Stand-in for Xamarin.Firebase (Analytics, Messaging, Iid): the device has no Play services, so it only logs what it is given.
using System;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        private FirebaseAnalytics() { }

        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        public void LogEvent(string name, Bundle parameters) =>
            Console.WriteLine($"Firebase Analytics: {name} {{{string.Join(", ", parameters?.KeySet().Select(k => $"{k}={parameters.Get(k)}") ?? Enumerable.Empty<string>())}}}");

        public static class Param
        {
            public const string ScreenName = "screen_name";
        }

        public static class Event
        {
            public const string ScreenView = "screen_view";
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public void SubscribeToTopic(string topic) => Console.WriteLine($"Firebase Messaging: subscribe to topic {topic}");
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>No Play services on the device, so no token is ever issued.</summary>
        public string Token
        {
            get { Console.WriteLine("Firebase Iid: no token (no Play services)"); return null; }
        }
    }
}
