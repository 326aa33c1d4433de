// Stand-in for Android.App.Dialog and AlertDialog(.Builder), also the base of AndroidX's AlertDialog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Content
{
    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context) { Context = context; }
        public Context Context { get; }
        bool IsShowing;
        public bool Cancelable { get; private set; } = true;
        public virtual View Content { get; protected set; }

        public void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void Show() { if (!IsShowing) { IsShowing = true; Context.Dev.ShowDialog(this); } }
        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Context.Dev.DismissDialog(this);
        }
        /// <summary>
        /// Cancel here only dismisses the dialog, while Android's cancel first sends the cancel
        /// message to any cancel listener and then dismisses.
        /// </summary>
        public void Cancel() => Dismiss();

        internal virtual string Title => null;
        internal virtual string Message => null;
        internal virtual IList<(string Text, Action Press)> Buttons => Array.Empty<(string, Action)>();
    }

    public class AlertDialog : Dialog
    {
        internal string title, message;
        internal readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> buttons = new List<(string, int, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context) { }


        internal override string Title => title;
        internal override string Message => message;
        internal override IList<(string Text, Action Press)> Buttons =>
            buttons.ConvertAll(b => (b.Text, (Action)(() => { b.Handler?.Invoke(this, new DialogClickEventArgs(b.Which)); Dismiss(); })));

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title, message;
            View view;
            bool cancelable = true;
            readonly List<(string, int, EventHandler<DialogClickEventArgs>)> buttons = new List<(string, int, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string text) { title = text; return this; }
            public Builder SetMessage(string text) { message = text; return this; }
            public Builder SetView(View v) { view = v; return this; }
            public Builder SetCancelable(bool flag) { cancelable = flag; return this; }
            Builder Button(string text, int which, EventHandler<DialogClickEventArgs> handler) { buttons.RemoveAll(b => b.Item2 == which); buttons.Add((text, which, handler)); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -1, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -2, handler);

            public AlertDialog Create() => Fill(new AlertDialog(context));
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }

            internal T Fill<T>(T d) where T : AlertDialog
            {
                d.title = title; d.message = message; d.Content = view; d.SetCancelable(cancelable);
                d.buttons.AddRange(buttons);
                return d;
            }
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            readonly Context context;
            public Builder(Context context) : base(context) { this.context = context; }
            public new AlertDialog Create() => Fill(new AlertDialog(context));
            public new AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }
}
