// Stand-in for the menus of Android.Views: items read from the app's Resources/menu XML.
using System.Collections.Generic;

namespace Android.Views
{
    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; TitleFormatted = title; }
        public int ItemId { get; }
        public string TitleFormatted { get; }
        public override string ToString() => TitleFormatted;
    }

    internal class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<IMenuItem> Items = new List<IMenuItem>();
        public IMenuItem FindItem(int id) => Items.Find(i => i.ItemId == id);
    }
}
