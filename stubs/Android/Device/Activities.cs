// The device's back stack: starting, resuming, finishing activities and delivering their results.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidDevice
{
    public partial class Device
    {
        readonly HashSet<Activity> stopped = new HashSet<Activity>();
        readonly List<(Activity To, int Code, Result Result, Intent Data)> results = new List<(Activity, int, Result, Intent)>();

        internal void StartActivity(Activity from, Intent intent, int requestCode) => Ui.Post(() => Launch(intent, from, requestCode));

        internal void Finish(Activity a)
        {
            if (a.IsFinishing) return;
            a.IsFinishing = true;
            Ui.Post(() => Pop(a));
        }

        IEnumerable<Type> ActivityTypes() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
            .Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract);

        /// <summary>
        /// Categories are not matched and the first fitting activity is taken, where Android may
        /// ask the user to choose.
        /// </summary>
        Type Resolve(Intent intent) => intent.Component ?? ActivityTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f =>
            f.Actions.Contains(intent.Action) && f.DataScheme == intent.Data?.Scheme && (f.DataHost == null || f.DataHost == intent.Data?.Host)));

        void Launch(Intent intent, Activity from = null, int requestCode = -1)
        {
            var type = Resolve(intent);
            if (type == null)
            {
                string Extras(Intent i) => i.Extras == null ? "" : " " + string.Join(" ", i.Extras.Map.Select(kv => kv.Key + "=" + (kv.Value is string[] a ? string.Join(",", a) : kv.Value is Intent inner ? inner + Extras(inner) : kv.Value)));
                // An intent that no activity here fits is only logged, while Android starts
                // another app or, when none fits, throws ActivityNotFoundException.
                Log($"[device] sent to another app: {intent}{Extras(intent)}");
                return;
            }
            var attr = type.GetCustomAttribute<ActivityAttribute>();
            var mode = attr?.LaunchMode ?? LaunchMode.Multiple;
            var top = TopActivity;
            var existing = Activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            var singleTop = mode == LaunchMode.SingleTop || intent.Flags.HasFlag(ActivityFlags.SingleTop);
            if (existing != null && (mode == LaunchMode.SingleInstance || mode == LaunchMode.SingleTask || intent.Flags.HasFlag(ActivityFlags.ClearTop) || singleTop && existing == top))
            {
                // The single-instance activity is moved to the top of the one stack, while Android
                // keeps it alone in its own task.
                if (mode == LaunchMode.SingleInstance) { lock (stack) { stack.Remove(existing); stack.Add(existing); } }
                else foreach (var above in Activities.SkipWhile(a => a != existing).Skip(1).Reverse()) { above.IsFinishing = true; Pop(above, false); }
                if (mode == LaunchMode.Multiple && !singleTop) { existing.IsFinishing = true; Pop(existing, false); }
                else
                {
                    if (top != existing && top != null && !top.IsFinishing) stopped.Add(top);
                    existing.Call("newintent", intent);
                    Resume(existing);
                    return;
                }
            }
            top = TopActivity;
            if (top != null && stopped.Contains(top)) top = null;
            var act = (Activity)Activator.CreateInstance(type);
            act.Intent = intent;
            act.Title = Label(attr?.Label) ?? type.Name;
            act.Caller = requestCode >= 0 ? from : null;
            act.RequestCode = requestCode;
            lock (stack) stack.Add(act);
            act.Call("create", null);
            if (!act.IsFinishing) act.Call("resume");
            else stopped.Add(act);
            if (top != null)
            {
                stopped.Add(top);
                if (top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Finish(top);
            }
        }

        string Label(string label) => label == null ? null : label.StartsWith("@") ? App.Text(label) : label;

        void Resume(Activity a)
        {
            stopped.Remove(a);
            foreach (var r in results.Where(r => r.To == a).ToList()) { results.Remove(r); a.Call("result", r.Code, r.Result, r.Data); }
            a.Call("resume");
        }

        void Pop(Activity a, bool resumeNext = true)
        {
            bool wasTop;
            lock (stack) { if (!stack.Contains(a)) return; wasTop = stack.Last() == a; stack.Remove(a); }
            foreach (var d in dialogs.ToList().Where(d => d.Context == a)) d.Dismiss();
            stopped.Remove(a);
            if (a.Caller != null && !a.Caller.IsFinishing) results.Add((a.Caller, a.RequestCode, a.ResultCode, a.ResultData));
            var next = TopActivity;
            if (next == null) Log("[device] the app has no activity left (closed); `start ACTIVITY` opens one again");
            else if (wasTop && resumeNext && !next.IsFinishing) Resume(next);
        }
    }
}
