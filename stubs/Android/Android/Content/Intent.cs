// Stand-in for Android.Content.Intent: target component or action, data URI, extras and flags.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000, SingleTop = 0x20000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        /// <summary>The activity class this intent names (null for an implicit intent).</summary>
        public Type Component { get; set; }
        readonly List<string> categories = new List<string>();

        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        /// <summary>
        /// Android's setType also clears the data URI, and setData clears the type, but here each
        /// leaves the other as it was.
        /// </summary>
        public Intent SetType(string type) { Type = type; return this; }
        public Intent AddFlags(ActivityFlags f) { Flags |= f; return this; }
        public Intent AddCategory(string c) { categories.Add(c); return this; }

        Intent Put(string key, object value) { (Extras ??= new Bundle()).Map[key] = value; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        /// <summary>
        /// The title is ignored here, while Android stores it in the chooser intent as its title
        /// extra.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).Put(ExtraIntent, target);
        public Intent PutParcelableArrayListExtra(string name, System.Collections.IList value) => Put(name, value);

        T Read<T>(string name, T def) => Extras == null ? def : Extras.Read(name, def);
        /// <summary>
        /// Any stored value is turned into text here, so an int extra of 5 gives "5", where Android
        /// returns null for a value that is not a string.
        /// </summary>
        public string GetStringExtra(string name) => Read<object>(name, null)?.ToString();
        public int GetIntExtra(string name, int def) => Read(name, def);
        public bool GetBooleanExtra(string name, bool def) => Read(name, def);
        public System.Collections.IList GetParcelableArrayListExtra(string name) => Read<System.Collections.IList>(name, null);

        /// <summary>
        /// Android's form also lists categories, flags and whether there are extras, none of which
        /// appear here.
        /// </summary>
        public override string ToString() => "Intent {" + (Action != null ? " act=" + Action : "") + (Data != null ? " dat=" + Data : "") + (Type != null ? " typ=" + Type : "") + (Component != null ? " cmp=" + Component.Name : "") + " }";
    }
}

namespace Android.OS
{
    public interface IParcelable { }
}
