// Stand-in of the Android platform (Android.App) and of the support v7 AppCompat library: only the members the
// app calls. What they show on a phone is kept on the stand-in device (Android.Device) so that it can be read back.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class ServiceAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
    }

    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        // The open screen's views by their id's name, and its options menu
        public readonly Dictionary<string, View> Views = new Dictionary<string, View>();
        public Menu Menu;

        public MenuInflater MenuInflater => new MenuInflater();
        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnDestroy() { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        /// <summary>
        /// In this stub, an id with no view throws InvalidOperationException, unlike Android, where
        /// FindViewById returns null.
        /// </summary>
        public T FindViewById<T>(int id) where T : View => (T)Views.Values.First(view => view.Id == id);

        // Each element with an android:id becomes the view class of its name
        public void SetContentView(int layoutResID)
        {
            foreach (var element in Resources.Xml("Layout", layoutResID).DescendantsAndSelf().Where(element => Resources.IdName(element) != null))
            {
                var type = typeof(View).Assembly.GetTypes().First(type => typeof(View).IsAssignableFrom(type) && type.Name == element.Name.LocalName.Split('.').Last());
                var view = Views[Resources.IdName(element)] = (View)Activator.CreateInstance(type);
                view.Id = Resources.Id(Resources.IdName(element));
                // Only android:text is applied, and it is taken literally, so a "@string/..."
                // reference is not resolved. Android applies every attribute and resolves
                // references.
                if (view is Android.Widget.TextView textView)
                    textView.Text = (string)element.Attribute(Resources.AndroidXml + "text");
            }
        }
    }

    public abstract class Service : Context
    {
        internal int ForegroundId;

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnDestroy() { }
        public void StartForeground(int id, Notification notification) => Device.Notifications[ForegroundId = id] = notification;
        public void StopSelf() => Device.StopService(this);
    }

    public enum StartCommandResult { Sticky = 1 }

    [Flags]
    public enum StartCommandFlags { }

    public class Notification
    {
        public string ChannelId, Title, Text;
        public object SmallIcon;    // a drawable's id, or an Icon
        public Bitmap LargeIcon;
        public PendingIntent ContentIntent;

        public class Builder
        {
            readonly Notification notification = new Notification();

            public Builder(Context context, string channelId) => notification.ChannelId = channelId;
            public Builder(Context context) { }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public void SetSmallIcon(Icon icon) => notification.SmallIcon = icon;
            public void SetLargeIcon(Bitmap icon) => notification.LargeIcon = icon;
            /// <summary>
            /// SetOngoing, SetShowWhen and SetVisibility ignore their argument in this stub, unlike
            /// Android's builder, which records each of them on the notification.
            /// </summary>
            public Builder SetOngoing(bool ongoing) => this;
            public Builder SetShowWhen(bool show) => this;
            public Builder SetVisibility(NotificationVisibility visibility) => this;
            public void SetContentIntent(PendingIntent intent) => notification.ContentIntent = intent;
            public void SetContentTitle(string title) => notification.Title = title;
            public void SetContentText(string text) => notification.Text = text;
            public Notification Build() => (Notification)notification.MemberwiseClone();
        }
    }

    public enum NotificationVisibility { Public = 1 }

    public enum NotificationImportance { Low = 2 }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; }
        public string Id { get; }
        public string Name { get; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public void EnableLights(bool lights) { }
        public void EnableVibration(bool vibration) { }
        public void SetShowBadge(bool showBadge) { }
        public void SetBypassDnd(bool bypassDnd) { }
    }

    public class NotificationManager
    {
        public void CreateNotificationChannel(NotificationChannel channel) => Device.Channels[channel.Id] = channel;
        public void Notify(int id, Notification notification) => Device.Notifications[id] = notification;
    }

    public class PendingIntent : Java.Lang.Object
    {
        readonly Intent intent;

        PendingIntent(Intent intent) => this.intent = intent;
        /// <summary>
        /// The request code and flags are ignored, so UpdateCurrent changes nothing here. Android
        /// keys pending intents by request code and updates the extras of a matching one.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
        public void Send() => Device.StartActivity(intent);
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000 }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        /// <summary>
        /// This stub has an empty body, unlike AppCompat, which makes the toolbar the activity's
        /// action bar.
        /// </summary>
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { }
    }

    public class AlertDialog
    {
        public class Builder : Java.Lang.Object
        {
            public string Title, Message, NeutralButton;

            public Builder(Context context) { }
            public void SetTitle(string title) => Title = title;
            public void SetMessage(string message) => Message = message;
            /// <summary>
            /// The handler is dropped, so pressing the button would run nothing, unlike Android,
            /// which calls it on click.
            /// </summary>
            public void SetNeutralButton(string text, EventHandler handler) => NeutralButton = text;
            public void Show() => Device.Dialogs.Add(this);
        }
    }
}
