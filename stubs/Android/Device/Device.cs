// The stand-in device: runs the app's activities on one UI thread, keeps the back stack and dialogs, and prints the screen.
using System;
using System.Collections.Generic;
using ActivityListener = System.Diagnostics.ActivityListener;
using ActivitySource = System.Diagnostics.ActivitySource;
using ActivitySamplingResult = System.Diagnostics.ActivitySamplingResult;
using ActivityContext = System.Diagnostics.ActivityContext;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;

namespace AndroidDevice
{
    public class DeviceSettings
    {
        public Assembly AppAssembly { get; set; }
        /// <summary>The external storage (the gallery's images live here).</summary>
        public string StorageFolder { get; set; }
        /// <summary>The app's private data folder; kept between runs.</summary>
        public string DataFolder { get; set; }
        public string NetworkCountry { get; set; } = "ie";
        public TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(30);
    }

    public partial class Device : IDisposable
    {
        static readonly HashSet<Assembly> registered = new HashSet<Assembly>();
        static int httpInFlight;
        int idleBusy;
        static readonly ActivityListener http = new ActivityListener
        {
            ShouldListenTo = s => s.Name == "System.Net.Http",
            Sample = (ref System.Diagnostics.ActivityCreationOptions<ActivityContext> o) => ActivitySamplingResult.AllData,
            ActivityStarted = a => Interlocked.Increment(ref httpInFlight),
            ActivityStopped = a => Interlocked.Decrement(ref httpInFlight),
        };
        static Device() => ActivitySource.AddActivityListener(http);

        public static Device Current { get; private set; }

        readonly List<Activity> stack = new List<Activity>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly HashSet<Activity> asking = new HashSet<Activity>();
        readonly List<string> log = new List<string>();
        readonly TextWriter output;
        readonly LogWriter logWriter;

        public Device(DeviceSettings settings)
        {
            Settings = settings;
            Settings.StorageFolder = Path.GetFullPath(settings.StorageFolder ?? Path.Combine(Path.GetTempPath(), "android-storage"));
            Settings.DataFolder = Path.GetFullPath(settings.DataFolder ?? Path.Combine(Path.GetTempPath(), "android-data"));
            Directory.CreateDirectory(Settings.StorageFolder);
            // Xamarin maps MyDocuments/Personal to the app's files folder; .NET on Linux reads it from XDG_DOCUMENTS_DIR.
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Path.Combine(Settings.DataFolder, "files"));
            Directory.CreateDirectory(Path.Combine(Settings.DataFolder, "files"));
            Current = this;
            Application.Reset();
            App = new AppResources(settings.AppAssembly);
            Resources = new Resources(App);
            PackageManager = new PackageManager(Path.Combine(Path.GetDirectoryName(settings.AppAssembly.Location), "Properties", "AndroidManifest.xml"));
            ContentResolver = new ContentResolver(this);
            output = Console.Out;
            Console.SetOut(logWriter = new LogWriter(Log));
            Ui = new UiThread(Crash, settings.IdleTimeout);
            // The app queues its work on the pool while the host blocks pool threads too: enough threads from the start, no starvation waits.
            ThreadPool.GetMinThreads(out var minWorkers, out var minIo);
            ThreadPool.SetMinThreads(Math.Max(minWorkers, 16), minIo);
            // Pool threads the host itself keeps busy (a test runner, an in-process server) are not the app's work.
            idleBusy = Enumerable.Range(0, 5).Min(_ => { Thread.Sleep(10); ThreadPool.GetMaxThreads(out var max, out _); ThreadPool.GetAvailableThreads(out var free, out _); return max - free; });
        }

        public DeviceSettings Settings { get; }
        public UiThread Ui { get; }
        public AppResources App { get; }
        public Resources Resources { get; }
        public PackageManager PackageManager { get; }
        public ContentResolver ContentResolver { get; }
        /// <summary>The activity on top of the back stack (null once the app has closed).</summary>
        public Activity TopActivity { get { lock (stack) return stack.LastOrDefault(); } }
        public IReadOnlyList<Activity> Activities { get { lock (stack) return stack.ToList(); } }
        /// <summary>The top dialog of the top activity (a dialog of an activity below stays behind it).</summary>
        public Dialog TopDialog => ShownDialogs().LastOrDefault();
        IEnumerable<Dialog> ShownDialogs() { var top = TopActivity; lock (dialogs) return dialogs.Where(d => d.Context == top || !(d.Context is Activity)).ToList(); }
        /// <summary>Set once the console's quit command ran.</summary>
        public bool Quit { get; private set; }

        internal Java.IO.File Dir(string name)
        {
            var d = Path.Combine(Settings.DataFolder, name);
            Directory.CreateDirectory(d);
            return new Java.IO.File(d);
        }

        public void Log(string line) { lock (log) log.Add(line); }
        public void Error(string message) => Log("error: " + message);

        void Crash(Exception e)
        {
            while ((e is TargetInvocationException || e is AggregateException) && e.InnerException != null) e = e.InnerException;
            var at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.Contains(" AndroidDevice.") && !l.Contains(" System."));
            Error($"the app threw {e.GetType().FullName}: {e.Message}{(at != null ? " (" + at + ")" : "")}");
        }

        /// <summary>Registers the Java type mappings of the loaded assemblies, starts the MainLauncher activity and returns the first screen.</summary>
        public string Start()
        {
            foreach (var asm in LoadAll())
            {
                var reg = asm.GetType("Java.Interop.__TypeRegistrations")?.GetMethod("RegisterPackages", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                lock (registered) if (reg == null || !registered.Add(asm)) continue;
                reg.Invoke(null, null);
            }
            var main = Settings.AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("The app has no [Activity(MainLauncher = true)].");
            var intent = new Intent(Intent.ActionMain) { Component = main }.AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask);
            Ui.Post(() => Launch(intent));
            return Settle();
        }

        IEnumerable<Assembly> LoadAll()
        {
            var seen = new HashSet<string>();
            var todo = new Queue<Assembly>(new[] { Settings.AppAssembly });
            while (todo.Count > 0)
            {
                var a = todo.Dequeue();
                if (!seen.Add(a.FullName)) continue;
                yield return a;
                foreach (var r in a.GetReferencedAssemblies())
                {
                    if (seen.Contains(r.FullName) || r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard" || r.Name == "mscorlib") continue;
                    try { todo.Enqueue(Assembly.Load(r)); } catch (IOException) { }
                }
            }
        }

        /// <summary>Waits until the app is idle (UI queue empty, no pool work running or queued, no HTTP in flight), at most IdleTimeout.</summary>
        public void WaitIdle()
        {
            var deadline = DateTime.UtcNow + Settings.IdleTimeout;
            for (var quiet = 0; quiet < 5;)
            {
                if (DateTime.UtcNow > deadline) { Log($"[device] the app is still busy after {Settings.IdleTimeout.TotalSeconds:0} s"); return; }
                Thread.Sleep(20);
                ThreadPool.GetMaxThreads(out var max, out _);
                ThreadPool.GetAvailableThreads(out var free, out _);
                idleBusy = Math.Min(idleBusy, max - free); // a host thread busy when the baseline was taken may end later
                quiet = Ui.Idle && max - free <= idleBusy && ThreadPool.PendingWorkItemCount == 0 && Volatile.Read(ref httpInFlight) <= 0 ? quiet + 1 : 0;
            }
        }

        string Settle()
        {
            WaitIdle();
            return Ui.Run(Screen);
        }

        /// <summary>
        /// Any name other than these three gives null in this stub. Android returns a manager for
        /// each of its system services.
        /// </summary>
        internal Java.Lang.Object GetSystemService(string name) => name switch
        {
            Context.TelephonyService => new Android.Telephony.TelephonyManager(Settings.NetworkCountry),
            Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            Context.NotificationService => new NotificationManager(),
            _ => null,
        };

        string PermissionsFile => Path.Combine(Settings.DataFolder, "granted-permissions.txt");
        /// <summary>
        /// A permission counts as held only if it was requested earlier and written to this file.
        /// Android grants normal permissions declared in the manifest at install time, with no
        /// request.
        /// </summary>
        internal bool HasPermission(string permission) => File.Exists(PermissionsFile) && File.ReadAllLines(PermissionsFile).Contains(permission);

        /// <summary>Grants what is asked; as on Android, a request made while one is pending gets empty results.</summary>
        internal void GrantPermissions(Activity activity, string[] asked, int requestCode)
        {
            if (!asking.Add(activity))
            {
                Log("[device] permission request ignored: can request only one set of permissions at a time");
                Ui.Post(() => activity.OnRequestPermissionsResult(requestCode, new string[0], new Permission[0]));
                return;
            }
            // Every permission asked for is granted at once, with no prompt and no way to deny it.
            // Android asks the user before granting a dangerous permission.
            Directory.CreateDirectory(Settings.DataFolder);
            File.AppendAllLines(PermissionsFile, asked.Where(p => !HasPermission(p)));
            Log("[device] permission granted: " + string.Join(", ", asked));
            Ui.Post(() => { asking.Remove(activity); activity.OnRequestPermissionsResult(requestCode, asked, asked.Select(_ => Permission.Granted).ToArray()); });
        }

        internal void ShowDialog(Dialog d) { lock (dialogs) dialogs.Add(d); }
        internal void DismissDialog(Dialog d) { lock (dialogs) dialogs.Remove(d); }

        public void Dispose()
        {
            WaitIdle();
            Ui.Dispose();
            if (Console.Out == logWriter) Console.SetOut(output);
            if (Current == this) Current = null;
        }

        class LogWriter : TextWriter
        {
            readonly Action<string> line;
            readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();
            public LogWriter(Action<string> line) { this.line = line; }
            public override System.Text.Encoding Encoding => System.Text.Encoding.UTF8;
            public override void Write(char c)
            {
                lock (sb)
                {
                    if (c == '\n') { line(sb.ToString().TrimEnd('\r')); sb.Clear(); }
                    else sb.Append(c);
                }
            }
            public override void Write(string s) { if (s != null) lock (sb) foreach (var c in s) Write(c); }
            public override void WriteLine(string s) => Write(s + "\n");
        }
    }
}
