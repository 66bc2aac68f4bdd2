// Stand-in of the Android device, the host's part: what Android itself does for the app (it opens
// activities, runs services, delivers broadcasts, holds the network), kept so that it can be read back.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;

namespace Android
{
    public static class Device
    {
        public static Activity Activity;
        public static readonly Dictionary<Type, Service> Services = new Dictionary<Type, Service>();
        public static readonly Dictionary<int, Notification> Notifications = new Dictionary<int, Notification>();
        public static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<Android.Support.V7.App.AlertDialog.Builder> Dialogs = new List<Android.Support.V7.App.AlertDialog.Builder>();
        public static ConnectivityType? NetworkType = ConnectivityType.Wifi;
        public static string Ssid = "AndroidWifi";
        public static int Rssi = -50;
        public static event Action NetworkChanged;
        static int startId;

        // The launcher icon or a pending intent: the activity is created unless it is open already
        public static void StartActivity(Intent intent)
        {
            if (Activity != null)
                return;
            Activity = (Activity)Activator.CreateInstance(intent.Component);
            Activity.OnCreate(null);
            Activity.OnCreateOptionsMenu(Activity.Menu = new Android.Views.Menu());
        }

        /// <summary>
        /// Only OnDestroy is called here, while Android calls OnPause and OnStop before it.
        /// </summary>
        public static void Back()
        {
            Activity.OnDestroy();
            Activity = null;
        }

        public static void StartService(Intent intent) => StartService(intent.Component, intent);

        // Android restarts a sticky service that it killed with a null intent
        public static void StartService(Type component, Intent intent)
        {
            if (!Services.TryGetValue(component, out var service))
                Services[component] = service = (Service)Activator.CreateInstance(component);
            service.OnStartCommand(intent, 0, ++startId);
        }

        public static void StopService(Service service)
        {
            Services.Remove(service.GetType());
            Notifications.Remove(service.ForegroundId);
            service.OnDestroy();
        }

        public static void Broadcast(Type receiver, string action) =>
            ((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(Application.Context, new Intent(action));

        // type null: no network
        public static void SetNetwork(ConnectivityType? type, string ssid = null, int rssi = 0)
        {
            NetworkType = type; Ssid = ssid; Rssi = rssi;
            NetworkChanged?.Invoke();
        }
    }
}
