// The device console: what a finger does (commands), and the screen printed after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;
using Google.Android.Material.Navigation;

namespace AndroidDevice
{
    public partial class Device
    {
        class CommandError : Exception { public CommandError(string m) : base(m) { } }

        public const string Help = "commands: screen | tap ID | tap LISTID ROW ID | item LISTID ROW | type ID TEXT | type dialog TEXT | dialog BUTTON | menu ITEMID | home | back | open URL | start ACTIVITY [k=v ...] [data=URI] | wait SECONDS | quit";

        /// <summary>Runs one console command, waits until the app is idle and returns the screen (or one error line).</summary>
        public string Execute(string command)
        {
            var words = (command ?? "").Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            try
            {
                var verb = words[0].ToLowerInvariant();
                string Arg(int i) => words.Length > i ? words[i] : throw new CommandError($"'{verb}' needs more arguments; " + Help);
                int Num(int i) => int.TryParse(Arg(i), out var n) ? n : throw new CommandError($"'{words[i]}' is not a number");
                switch (verb)
                {
                    case "screen": break;
                    case "quit": Quit = true; return "bye";
                    case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.TryParse(Arg(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var secs) && secs >= 0 ? secs : throw new CommandError($"'{Arg(1)}' is not a number of seconds"))); break;
                    case "tap" when words.Length >= 4: Ui.Run(() => TapInRow(Arg(1), Num(2), Arg(3))); break;
                    case "tap": Ui.Run(() => Tap(Find<View>(Arg(1)))); break;
                    case "item": Ui.Run(() => { var (list, row) = Row(Arg(1), Num(2)); list.PerformItemClick(row, Num(2), list.RawAdapter.GetItemId(Num(2))); }); break;
                    case "type":
                        var text = string.Join(" ", words.Skip(2));
                        Ui.Run(() =>
                        {
                            var e = Arg(1) != "dialog" ? Find<EditText>(Arg(1)) : All(TopDialog?.Content).OfType<EditText>().FirstOrDefault() ?? throw new CommandError("no dialog with a text box is shown");
                            if (!e.Enabled) throw new CommandError(Arg(1) + " is disabled");
                            e.Text = text;
                            Focus = e;
                        });
                        break;
                    case "dialog":
                        var label = string.Join(" ", words.Skip(1));
                        Ui.Run(() =>
                        {
                            var d = TopDialog ?? throw new CommandError("no dialog is shown");
                            var b = d.Buttons.FirstOrDefault(x => string.Equals(x.Text, label, StringComparison.OrdinalIgnoreCase));
                            (b.Press ?? throw new CommandError($"the dialog has no button '{label}' (it has: {string.Join(", ", d.Buttons.Select(x => x.Text))})"))();
                        });
                        break;
                    case "menu":
                        Ui.Run(() =>
                        {
                            var nav = All(Content()).OfType<NavigationView>().FirstOrDefault() ?? throw new CommandError("this screen has no navigation drawer");
                            var item = nav.Menu.FindItem(App.IdOf("id", Arg(1))) ?? throw new CommandError($"the drawer's menu has no item '{Arg(1)}'");
                            nav.Select(item);
                        });
                        break;
                    case "home": Ui.Run(Home); break;
                    case "back": Ui.Run(Back); break;
                    case "open":
                        Ui.Run(() =>
                        {
                            var web = All(TopActivity?.Content).OfType<WebView>().FirstOrDefault(Visible);
                            if (web != null) web.OpenLink(Arg(1));
                            else Launch(new Intent(Intent.ActionView, Android.Net.Uri.Parse(Arg(1))).AddCategory(Intent.CategoryBrowsable).AddFlags(ActivityFlags.NewTask));
                        });
                        break;
                    case "start":
                        var type = ActivityTypes().FirstOrDefault(t => t.Name == Arg(1) || t.FullName == Arg(1)) ?? throw new CommandError($"the app has no activity '{Arg(1)}'");
                        var intent = new Intent { Component = type }.AddFlags(ActivityFlags.NewTask);
                        foreach (var kv in words.Skip(2).Select(w => w.Split('=', 2)))
                        {
                            if (kv.Length < 2) throw new CommandError($"'{kv[0]}': write extras as key=value");
                            if (kv[0] == "data") intent.SetData(Android.Net.Uri.Parse(kv[1]));
                            else if (int.TryParse(kv[1], out var i)) intent.PutExtra(kv[0], i);
                            else if (bool.TryParse(kv[1], out var b)) intent.PutExtra(kv[0], b);
                            else intent.PutExtra(kv[0], kv[1]);
                        }
                        Ui.Post(() => Launch(intent));
                        break;
                    default: throw new CommandError($"unknown command '{words[0]}'; " + Help);
                }
            }
            catch (Exception e) when (e is CommandError || e is TimeoutException) { return "error: " + e.Message; }
            catch (Exception e) { Crash(e); }
            try { return Settle(); } catch (TimeoutException e) { return "error: " + e.Message; }
        }

        /// <summary>Reads commands (one a line) until quit or the end of input, printing each screen.</summary>
        public void RunConsole(TextReader input, TextWriter screen)
        {
            var typed = input == System.Console.In && !System.Console.IsInputRedirected;
            screen.WriteLine(Start());
            while (!Quit)
            {
                if (typed) { screen.Write("> "); screen.Flush(); }
                var line = input.ReadLine();
                if (line == null) break;
                if (!typed) screen.WriteLine("> " + line);
                screen.WriteLine(Execute(line));
            }
        }

        /// <summary>The console's own output (the app's Console output goes to the screen's log).</summary>
        public TextWriter Output => output;

        View Focus;
        internal View CurrentFocus => Focus?.Parent != null ? Focus : TopActivity?.Content;

        View Content() => TopActivity?.Content ?? throw new CommandError("no activity is shown");

        static IEnumerable<View> All(View v) => v == null ? Enumerable.Empty<View>() : new[] { v }.Concat(v.Children.SelectMany(All));

        static bool Visible(View v)
        {
            for (var p = v; p != null; p = p.Parent as View)
            {
                if (p.Visibility != ViewStates.Visible) return false;
                if (p is NavigationView && p.Parent is DrawerLayout d && !d.IsOpen) return false;
            }
            return true;
        }

        T Find<T>(string idName, View root = null) where T : View
        {
            var id = App.IdOf("id", idName);
            if (id == 0) throw new CommandError($"the app has no id '{idName}'");
            var dialog = TopDialog;
            var v = root != null ? root.Find(id) : dialog != null ? dialog.Content?.Find(id) : Content().Find(id);
            if (v == null) throw new CommandError(root == null && dialog != null && Content().Find(id) != null ? $"a dialog is in front of {idName}" : $"no view '{idName}' on this screen");
            if (!Visible(v)) throw new CommandError($"{idName} is not visible");
            return v as T ?? throw new CommandError($"{idName} is a {v.GetType().Name}, not a {typeof(T).Name}");
        }

        /// <summary>A touch goes to the view, or up to the nearest clickable parent or list row, as Android dispatches it.</summary>
        void Tap(View v)
        {
            for (var p = v; p != null; p = p.Parent as View)
            {
                if (p.Parent is AdapterView list && !p.Clickable) { var row = list.Rows.IndexOf(p); list.PerformItemClick(p, row, list.RawAdapter.GetItemId(row)); return; }
                if (!p.Clickable) continue;
                if (!p.Enabled) Log($"[device] {App.NameOf(p.Id, "id") ?? p.GetType().Name} is disabled: nothing happens");
                else if (!p.PerformClick()) Log($"[device] tapped {App.NameOf(p.Id, "id") ?? p.GetType().Name}: nothing happens");
                return;
            }
            Log($"[device] tapped {App.NameOf(v.Id, "id")}: nothing listens");
        }

        (AdapterView, View) Row(string listId, int row)
        {
            var list = Find<AdapterView>(listId);
            if (row < 0 || row >= list.Rows.Count) throw new CommandError($"{listId} has {list.Rows.Count} rows (0..{list.Rows.Count - 1})");
            return (list, list.Rows[row]);
        }

        void TapInRow(string listId, int row, string id)
        {
            Tap(Find<View>(id, Row(listId, row).Item2));
        }

        void Home()
        {
            var top = TopActivity ?? throw new CommandError("no activity is shown");
            var bar = (top as AppCompatActivity)?.SupportActionBar;
            if (bar == null) throw new CommandError("this screen has no toolbar");
            if (!top.OnOptionsItemSelected(new MenuItem(Android.Resource.Id.Home, "Navigate up")) && !(bar.HomeAsUp && (top as AppCompatActivity).OnSupportNavigateUp()))
                Log("[device] home: nothing happens");
        }

        void Back()
        {
            var d = TopDialog;
            if (d != null) { if (d.Cancelable) d.Cancel(); else Log("[device] back: the dialog cannot be cancelled"); return; }
            var drawer = All(TopActivity?.Content).OfType<DrawerLayout>().FirstOrDefault(x => x.IsOpen);
            if (drawer != null) { drawer.CloseDrawers(); return; }
            (TopActivity ?? throw new CommandError("no activity is shown")).OnBackPressed();
        }

        /// <summary>The screen as text: title, visible views with id and text, list rows, the top dialog, the log since last time.</summary>
        public string Screen()
        {
            var sb = new StringBuilder();
            var top = TopActivity;
            if (top == null) sb.AppendLine("(no activity: the app is closed)");
            else
            {
                var bar = (top as AppCompatActivity)?.SupportActionBar;
                sb.AppendLine($"=== {top.Title} [{top.GetType().Name}]{(bar?.HomeAsUp == true ? " (home: up)" : "")} ===");
                if (top.Content == null) sb.AppendLine("(no content view)");
                Render(top.Content, sb, "");
            }
            foreach (var d in ShownDialogs())
            {
                sb.AppendLine("--- dialog" + (string.IsNullOrEmpty(d.Title) ? "" : ": " + d.Title) + " ---");
                if (d.Message != null) sb.AppendLine("  " + d.Message);
                Render(d.Content, sb, "  ");
                if (d.Buttons.Count > 0) sb.AppendLine("  buttons: " + string.Join(" ", d.Buttons.Select(b => "[" + b.Text + "]")));
            }
            List<string> lines;
            lock (log) { lines = log.ToList(); log.Clear(); }
            if (lines.Count > 0) sb.AppendLine("--- log ---").AppendLine(string.Join(Environment.NewLine, lines));
            return sb.ToString().TrimEnd();
        }

        void Render(View v, StringBuilder sb, string indent)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            var name = App.NameOf(v.Id, "id");
            var desc = v.Describe();
            var shown = name != null || v is EditText || v is TextView t && t.Text.Length > 0;
            if (shown)
                sb.Append(indent).Append(v.GetType().Name).Append(name != null ? " " + name : "").Append(desc != null ? ": " + desc : "")
                  .Append(v.Enabled ? "" : " (disabled)").Append(v.Selected ? " (selected)" : "").AppendLine();
            var inner = shown ? indent + "  " : indent;
            if (v is NavigationView nav && nav.Parent is DrawerLayout dl && !dl.IsOpen) { sb.Append(inner).AppendLine("(drawer closed)"); return; }
            if (v is NavigationView open)
                foreach (var item in ((Android.Views.Menu)open.Menu).Items) sb.Append(inner).AppendLine($"menu {App.NameOf(item.ItemId, "id")}: \"{item.TitleFormatted}\"");
            if (v is AdapterView list)
            {
                sb.Append(inner).AppendLine($"({list.Rows.Count} rows)");
                for (var i = 0; i < list.Rows.Count; i++)
                {
                    sb.Append(inner).AppendLine($"row {i}:" + (list is AbsListView a && a.IsItemChecked(i) ? " (checked)" : ""));
                    Render(list.Rows[i], sb, inner + "  ");
                }
                return;
            }
            foreach (var c in v.Children) Render(c, sb, inner);
        }
    }
}
