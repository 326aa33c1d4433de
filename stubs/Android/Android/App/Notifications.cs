// Stand-in for Android.App's notification manager and channels: a created channel is logged.

namespace Android.App
{
    public enum NotificationImportance { Default = 3 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// Android registers the channel with the system, but this stub only prints it to the
        /// console.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) =>
            System.Console.WriteLine($"[device] notification channel {channel.Id} \"{channel.Name}\" ({channel.Importance})");
    }
}
