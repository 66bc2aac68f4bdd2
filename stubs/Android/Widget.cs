// Stand-in of the Android platform (Android.Views, Android.Widget) and of the support v7 Toolbar: only the
// members the app calls, and Tap(), a finger on the view.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public class View
    {
        public int Id { get; internal set; }
        public virtual void Tap() { }
    }

    public interface IMenu { }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class Menu : IMenu
    {
        // The items by their id's name
        public readonly Dictionary<string, IMenuItem> Items = new Dictionary<string, IMenuItem>();
    }

    public record MenuItem(int ItemId) : IMenuItem;

    public class MenuInflater
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in Resources.Xml("Menu", menuRes).Elements("item"))
                ((Menu)menu).Items[Resources.IdName(item)] = new MenuItem(Resources.Id(Resources.IdName(item)));
        }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public string Text { get; set; }
    }

    public class Button : TextView
    {
        public event EventHandler Click;
        public override void Tap() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class CompoundButton : Button
    {
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get;
            set
            {
                if (field != value)
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(field = value));
            }
        }

        public override void Tap() => Checked = !Checked;

        public record CheckedChangeEventArgs(bool IsChecked);
    }

    public class Switch : CompoundButton { }

    public enum ToastLength { Short }

    public class Toast
    {
        string text;

        /// <summary>
        /// The context and duration are ignored, and Show only adds the text to Device.Toasts,
        /// where Android would display the toast on screen for the given length.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Device.Toasts.Add(text);
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : Android.Views.View { }
}
