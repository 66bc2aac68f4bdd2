/*
 * A foreground service measures network throughput once a second and shows it in an ongoing
 * notification, whose icon is a bitmap of the combined speed and its unit. OnStartCommand loads
 * the settings and today's saved totals, builds the notification and its channel, enters the
 * foreground, subscribes to connectivity events and starts UpdateNotification. UpdateNotification
 * reschedules itself through a one-second Task delay until the static isStarted flag turns false.
 * Each tick diffs the TrafficStats byte counters against the previous tick, adds the difference to
 * static daily totals, saves them, and moves them into previous-day values when the day of the
 * month changes. Connectivity handlers pick the per-tick title updater, and the service writes to
 * MainActivity's static views whenever MainActivity.UIActive is true.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Util;
using Android.Widget;
using Plugin.Connectivity.Abstractions;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace ITM
{
    [Service(Label = "ITM Notification Service", Name = "com.torlebex.ITMNotificationService")]
    class NotificationService : Service
    {
        /// <summary>
        /// This is the shared run flag: clearing it from the activity makes the update loop stop
        /// the service at its next tick.
        /// </summary>
        public static bool isStarted = false;
        public static string conPerc = "";
        /// <summary>
        /// Today's byte totals, persisted as "dailyDown" and "dailyUp" and zeroed when the day
        /// changes.
        /// </summary>
        private static long accumulatedTrafficDown = 0;
        private static long accumulatedTrafficUp = 0;
        const ConnectionType typeWifi = ConnectionType.WiFi, typeMob = ConnectionType.Cellular;
        /// <summary>
        /// Start at -1, which converted speeds (always 0 or more) never equal, so the first tick
        /// always sets the text and icon.
        /// </summary>
        float lastTrafficDown = -1, lastTrafficUp = -1;
        NotificationManager notificationManager; WifiManager wifiManager;
        Notification.Builder builder;
        /// <summary>
        /// Raw TrafficStats counters from the previous measured tick; each tick's traffic is the
        /// current counter minus these.
        /// </summary>
        long lastNetworkTrafficDown, lastNetworkTrafficUp;
        /// <summary>
        /// Day of the month (1–31) that the current totals belong to.
        /// </summary>
        int startedDate;
        /// <summary>
        /// Shared out-target for unit text; CreateTrafficIcon draws whatever unit it holds, so the
        /// ConvertTrafficValues call for the icon's value must run right before it.
        /// </summary>
        static string speedMeasureText;
        static readonly int bitmapSize = 128;
        const string mobileString = "MOBILE";
        NotificationChannel chan;
        public const string DEF_CHANNEL = "com.torlebex.InternetTrafficMeter.default";
        /// <summary>
        /// UpdateType is rebuilt by ConnectivityTypeUpdate to hold at most one title updater, which
        /// runs at the start of each connected tick.
        /// </summary>
        NetworkStatus networkStatus; public delegate void UpdateTypeHandler(); public event UpdateTypeHandler UpdateType;
        /// <summary>
        /// Drawing objects are created once in OnStartCommand and reused by every CreateTrafficIcon
        /// call.
        /// </summary>
        Rect bounds; Paint paint; Bitmap bm; Canvas canvas;
        public static bool option_alertMobile = true, option_signalStrength = true;
        /// <summary>
        /// Delay between ticks in milliseconds; sw times each tick for the debug label.
        /// </summary>
        readonly int updateTimer = 1000; static readonly Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Holds the time of the previous measured tick, so speeds use the real elapsed time rather
        /// than the nominal one second.
        /// </summary>
        DateTime lastUpdateTime = DateTime.Now;

        public override Android.App.StartCommandResult OnStartCommand(Intent intent, Android.App.StartCommandFlags flags, int startId)
        {
            base.OnStartCommand(intent, flags, startId);

            isStarted = true;
            // LoadAllSet overwrites the totals from preferences, so the boot extras have to be
            // added after it.
            LoadAllSet();

            // For the accumulatedTraffic if it was on boot
            accumulatedTrafficDown += intent?.GetLongExtra("aDownBootup", 0) ?? 0;
            // Starts from the activity or after a package update carry no extras, and a sticky
            // restart passes a null intent; both add 0.
            accumulatedTrafficUp += intent?.GetLongExtra("aUpBootup", 0) ?? 0;

            wifiManager = (WifiManager)Android.App.Application.Context.GetSystemService(WifiService);
            notificationManager = (NotificationManager)Android.App.Application.Context.GetSystemService(NotificationService);

            // On API 26 and later the notification needs a channel; it is created with low
            // importance and without lights, vibration or badge.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
            {
                builder = new Notification.Builder(this, DEF_CHANNEL)
                    .SetSmallIcon(Resource.Drawable.itmicon)
                    .SetOngoing(true)
                    .SetShowWhen(false)
                    .SetVisibility(NotificationVisibility.Public);

                string CHANNEL_NAME = GetString(Resource.String.notificationchannel_name);

                chan = new NotificationChannel(DEF_CHANNEL, CHANNEL_NAME, NotificationImportance.Low)
                {
                    LockscreenVisibility = NotificationVisibility.Public
                };
                chan.EnableLights(false); chan.EnableVibration(false); 
                chan.SetShowBadge(false); chan.SetBypassDnd(true);

                notificationManager.CreateNotificationChannel(chan);
            }
            else
            {
                builder = new Notification.Builder(this).SetSmallIcon(Resource.Drawable.itmicon)
                    .SetOngoing(true)
                    .SetShowWhen(false);

                builder.SetVisibility(NotificationVisibility.Public);
            }

            // Tapping the notification opens MainActivity; UpdateCurrent reuses any existing
            // pending intent with request code 0 and replaces its extras.
            using (var pending_intent = new Intent(this, typeof(MainActivity)))
            {
                pending_intent.AddFlags(ActivityFlags.NewTask);
                using (var pendingIntent = PendingIntent.GetActivity(this, 0, pending_intent, PendingIntentFlags.UpdateCurrent))
                {
                    builder.SetContentIntent(pendingIntent);
                }
            }
            
            // The id 64 matches the Notify call in every tick, so each update replaces this
            // foreground notification.
            StartForeground(64, builder.Build());

            // Initial values
            lastNetworkTrafficDown = Android.Net.TrafficStats.TotalRxBytes;
            lastNetworkTrafficUp = Android.Net.TrafficStats.TotalTxBytes;
            
            // Initialize bitmap-icon, canvas-drawer, rectangle, and text-painter
            bm = Bitmap.CreateBitmap(bitmapSize, bitmapSize, Bitmap.Config.Argb4444, true);
            // The canvas draws into bm, so clearing and redrawing it changes the bitmap handed to
            // the notification.
            canvas = new Canvas(bm);
            bounds = new Rect();
            paint = new Paint(PaintFlags.LinearText) { Color = Color.White };
            paint.SetStyle(Paint.Style.Fill);
            paint.SetShadowLayer(4f, 2f, 2f, Color.Black);  // Add text border by shadowing
            paint.TextAlign = Paint.Align.Center;

            // The bold typeface object is disposed after it is set on the paint.
            using (var typeface = Typeface.Create(paint.Typeface, TypefaceStyle.Bold))
                paint.SetTypeface(typeface);

            // Both handlers are removed in OnDestroy.
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityTypeChanged += Current_ConnectivityTypeChanged;
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            // The events fire only on changes, so the current state is applied once here to set
            // the title and status before the first tick.
            ConnectivityTypeUpdate(Plugin.Connectivity.CrossConnectivity.Current.ConnectionTypes);
            ConnectivityUpdate();

            UpdateNotification();   // Start the loop

            // Sticky means the system may recreate the service after killing it, calling this
            // method again with a null intent.
            return StartCommandResult.Sticky;
        }

        /// <summary>
        /// The next tick is scheduled only after the current one finishes, so ticks never overlap
        /// and the interval is one second plus the work time; the recursion only queues a
        /// continuation and does not grow the stack. An exception is reported to crash tracking and
        /// the loop carries on.
        /// </summary>
        private void UpdateNotification()
        {
            Task delayTimer = Task.Delay(updateTimer);

            delayTimer.ContinueWith(t =>
            {
                if (!isStarted)
                {
                    StopSelf();
                    return;
                }

                try
                {
                    UpdateNotificationData();
                    UpdateNotification();
                }
                catch (System.Exception e)
                {
                    System.Collections.Generic.Dictionary<string, string> properties = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "Status", "Updating Notification" }
                    };

                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e, properties);
                    UpdateNotification();
                }
                
                            
            }, 
            TaskScheduler.FromCurrentSynchronizationContext()); // Modifying UI require this context
        }

        private void UpdateNotificationData()
        {
            sw.Reset(); sw.Start();

            // While offline the counter snapshots are not updated, so traffic counted meanwhile is
            // added at the next connected tick.
            if (DoIHaveInternet())
            {
                UpdateType?.Invoke();

                double DownSpeed, UpSpeed, timeDiffSec;
                long lRx = Android.Net.TrafficStats.TotalRxBytes, lTx = Android.Net.TrafficStats.TotalTxBytes;
                accumulatedTrafficDown += lRx - lastNetworkTrafficDown;
                accumulatedTrafficUp += lTx - lastNetworkTrafficUp;

                if (MainActivity.UIActive)
                {
                    MainActivity.dailyDown.Text = ConvertTrafficValuesTotal(accumulatedTrafficDown, out speedMeasureText) + speedMeasureText;
                    MainActivity.dailyUp.Text = ConvertTrafficValuesTotal(accumulatedTrafficUp, out speedMeasureText) + speedMeasureText;
                }

                DateTime nowTime = DateTime.Now;
                // For example, 250,000 new received bytes over 1.25 s gives 200,000 B/s, which
                // ConvertTrafficValues turns into 200 with "KB/s".
                timeDiffSec = nowTime.Subtract(lastUpdateTime).TotalMilliseconds / 1000;
                lastUpdateTime = nowTime;

                DownSpeed = (lRx - lastNetworkTrafficDown) / timeDiffSec;
                float DownSpeedSize = ConvertTrafficValues(DownSpeed, out string DownSpeedText);
                UpSpeed = (lTx - lastNetworkTrafficUp) / timeDiffSec;
                float UpSpeedSize = ConvertTrafficValues(UpSpeed, out string UpSpeedText);


                // The text and icon are rebuilt only when a rounded, displayed speed changes.
                if (DownSpeedSize != lastTrafficDown || UpSpeedSize != lastTrafficUp)
                {
                    builder.SetContentText(
                        string.Format("D: {0}{1}({2}{3})  |  U: {4}{5}({6}{7})",
                        DownSpeedSize, DownSpeedText, ConvertTrafficValuesTotal(accumulatedTrafficDown, out speedMeasureText), speedMeasureText,
                        UpSpeedSize, UpSpeedText, ConvertTrafficValuesTotal(accumulatedTrafficUp, out speedMeasureText), speedMeasureText));

                    // The speed is often shown in KB/s, this value can cut the length of "kKMGT/s"
                    float speedTotal = ConvertTrafficValues(DownSpeed + UpSpeed, out speedMeasureText);

                    // For example, 1,200,000 B/s down plus 300,000 B/s up is 1,500,000, so the
                    // icon draws "1.5" above "MB/s".
                    CreateTrafficIcon(speedTotal, speedTotal.ToString());


                }

                lastTrafficDown = DownSpeedSize;
                lastTrafficUp = UpSpeedSize;
                lastNetworkTrafficDown = lRx; lastNetworkTrafficUp = lTx;

                // Totals and the active day are saved every tick so a restart resumes today's
                // count.
                SaveTodayAllSet();                
                // Only the day of the month is compared, so any change of day moves today's totals
                // into the previous-day values.
                if (startedDate != nowTime.Day)
                {
                    SaveTodayTrafficSet();
                    SavePreviousDaySet();

                    // Try to update UI
                    if (MainActivity.UIActive)
                    {
                        MainActivity.prevDown.Text = String.Format("{0}{1}", ConvertTrafficValuesTotal(accumulatedTrafficDown, out speedMeasureText), speedMeasureText);
                        MainActivity.prevUp.Text = String.Format("{0}{1}", ConvertTrafficValuesTotal(accumulatedTrafficUp, out speedMeasureText), speedMeasureText);
                    }

                    // After the previous-day values are saved, the totals are zeroed and the new
                    // day is recorded; the next tick's SaveTodayAllSet persists both.
                    ResetDayAndCollect(nowTime.Day);
                }
            }
            sw.Stop();

            // Try to update UI
            if (MainActivity.UIActive)
            {
                MainActivity.tvDebugInfo.Text = String.Format("{0}ms", sw.ElapsedMilliseconds);
            }

            // This runs every tick, including offline ones, so title changes from the connectivity
            // handlers also reach the notification.
            notificationManager.Notify(64, builder.Build());
        }
        

        private bool DoIHaveInternet() => Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
        /// <summary>
        /// CalculateSignalLevel with 101 levels maps the RSSI to 0–100, shown as a percentage after
        /// the SSID.
        /// </summary>
        private void UpdateNotif_Wifi()
        {
            WifiInfo wifiInfo = wifiManager.ConnectionInfo;

            if (option_signalStrength)
            {
                conPerc = string.Format("{0}%", WifiManager.CalculateSignalLevel(wifiInfo.Rssi, 101));

                builder.SetContentTitle(wifiInfo.SSID + " " + conPerc);
            }
            else
            {
                builder.SetContentTitle(wifiInfo.SSID);
            }

            wifiInfo.Dispose();
        }
        private void UpdateNotif_Mobile()
        {
        }

        private void Current_ConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            ConnectivityTypeUpdate(e.ConnectionTypes);            
        }
        /// <summary>
        /// Mobile wins when both mobile and Wi-Fi are reported. The title and Toast change only on
        /// a transition, which networkStatus tracks, so repeated events do not toast again; it
        /// starts as INIT, so the first call always counts as a transition.
        /// </summary>
        private void ConnectivityTypeUpdate(IEnumerable<ConnectionType> ct)
        {
            UpdateType = null;
            if (ct.Contains(typeMob))
            {
                UpdateType += UpdateNotif_Mobile;

                
                if (networkStatus != NetworkStatus.MOBILE)
                {
                    builder.SetContentTitle(mobileString);
                    
                    if (option_alertMobile)
                        Toast.MakeText(this, "Mobile is Active!", ToastLength.Short).Show();

                    networkStatus = NetworkStatus.MOBILE;
                }
            }
            else if (ct.Contains(typeWifi))
            {
                UpdateType += UpdateNotif_Wifi;

                if (networkStatus != NetworkStatus.WIFI)
                {
                    networkStatus = NetworkStatus.WIFI;
                }
            }
            else if (Plugin.Connectivity.CrossConnectivity.Current.ConnectionTypes.Count() > 0)
            {
                builder.SetContentTitle("Unkown or Unsupported connection");
                builder.SetContentText(
                    string.Format("D: ---({0}{1})  |  U: ---({2}{3})",
                    ConvertTrafficValuesTotal(accumulatedTrafficDown, out speedMeasureText), speedMeasureText, 
                    ConvertTrafficValuesTotal(accumulatedTrafficUp, out speedMeasureText), speedMeasureText));

                // With no usable type, the drawn speed icon is replaced by the app icon: as the
                // small icon from API 23, otherwise as the large icon.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                    builder.SetSmallIcon(Resource.Drawable.itmicon);
                else
                    builder.SetLargeIcon(Android.Graphics.BitmapFactory.DecodeResource(Resources, Resource.Drawable.itmicon));

                networkStatus = NetworkStatus.NONE;
            }
        }
        private void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            ConnectivityUpdate();
        }
        /// <summary>
        /// Only the disconnected case is handled here; once connected, the type handler and the
        /// next tick set the title and text.
        /// </summary>
        private void ConnectivityUpdate()
        {
            if (!DoIHaveInternet())
            {
                builder.SetContentTitle("No Network Detected");
                builder.SetContentText(
                    string.Format("D: ---({0}{1})  |  U: ---({2}{3})",
                    ConvertTrafficValuesTotal(accumulatedTrafficDown, out speedMeasureText), speedMeasureText,
                    ConvertTrafficValuesTotal(accumulatedTrafficUp, out speedMeasureText), speedMeasureText));

                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                    builder.SetSmallIcon(Resource.Drawable.itmicon);
                else
                    builder.SetLargeIcon(Android.Graphics.BitmapFactory.DecodeResource(Resources, Resource.Drawable.itmicon));

                networkStatus = NetworkStatus.NONE;
            }
        }

        private void ResetDayAndCollect(int day)
        {
            accumulatedTrafficDown = 0; accumulatedTrafficUp = 0;
            startedDate = day;
            System.GC.Collect();
        }

        /// <summary>
        /// Thresholds are decimal (1000-based): GB and MB keep one decimal, while KB and B are
        /// whole numbers. For example, 2,345,678 gives 2.3 "MB/s", 1,499 gives 1 "KB/s", and zero
        /// or a negative value gives 0 "B/s".
        /// </summary>
        public static float ConvertTrafficValues(double bytes, out string speedBytes)
        {
            if (bytes <= 0)
            {
                speedBytes = "B/s";
                return 0;
            }

            if (bytes >= 1E+9)
            {
                bytes = bytes / 1E+9;
                bytes = System.Math.Round(bytes, 1);
                speedBytes = "GB/s";
            }
            else if (bytes >= 1E+6)
            {
                bytes = bytes / 1E+6;
                bytes = System.Math.Round(bytes, 1);
                speedBytes = "MB/s";
            }
            else if (bytes >= 1000)
            {
                bytes = bytes / 1000;
                bytes = System.Math.Round(bytes, 0);
                speedBytes = "KB/s";
            }
            else
            {
                bytes = System.Math.Round(bytes, 0);
                speedBytes = "B/s";
            }

            return (float)bytes;
        }
        /// <summary>
        /// This has the same thresholds and rounding as ConvertTrafficValues, but with units for
        /// totals; for example, 3,400,000,000 gives 3.4 "GB".
        /// </summary>
        public static float ConvertTrafficValuesTotal(double bytes, out string speedBytes)
        {
            if (bytes <= 0)
            {
                speedBytes = "B";
                return 0;
            }

            if (bytes >= 1E+9)
            {
                bytes = bytes / 1E+9;
                bytes = System.Math.Round(bytes, 1);
                speedBytes = "GB";
            }
            else if (bytes >= 1E+6)
            {
                bytes = bytes / 1E+6;
                bytes = System.Math.Round(bytes, 1);
                speedBytes = "MB";
            }
            else if (bytes >= 1000)
            {
                bytes = bytes / 1000;
                bytes = System.Math.Round(bytes, 0);
                speedBytes = "KB";
            }
            else
            {
                bytes = System.Math.Round(bytes, 0);
                speedBytes = "B";
            }

            return (float)bytes;
        }

        /// <summary>
        /// The target width depends on the text length: 96 px for two characters, 48 for one, 36
        /// when the value is exactly 1, and 124 otherwise (for example "1.5"). The font size is
        /// then scaled by target over measured width. The number sits on baseline 80 and the unit
        /// from speedMeasureText on baseline 124 at size 42.
        /// </summary>
        public void CreateTrafficIcon(float trafficSize, string toStringDigit)
        {
            int digitLen = toStringDigit.Length;

            // Make every pixel of the bitmap transparent
            bm.EraseColor((int)Color.Transparent);

            // Clear canvas
            canvas.DrawColor(Color.Transparent, PorterDuff.Mode.Clear);
            
            // Set text size
            int textWidth;
            if (digitLen == 2)
                textWidth = (bitmapSize - 32);
            else if (digitLen == 1)
                textWidth = (bitmapSize - 80);
            else
                textWidth = (bitmapSize - 4);

            if (trafficSize == 1)
                textWidth = bitmapSize - 92;

            paint.GetTextBounds(toStringDigit, 0, toStringDigit.Length, bounds);
            float textSize = (paint.TextSize * textWidth) / bounds.Width();
            paint.TextSize = textSize;
            canvas.DrawText(toStringDigit, canvas.Width / 2, bitmapSize - 4 - 44, paint);

            /*Set text size for measure value below*/
            paint.TextSize = 42f;
            canvas.DrawText(speedMeasureText, canvas.Width / 2, bitmapSize - 4, paint);
            
            // Above API 23 the bitmap becomes the small status-bar icon; older versions show it as
            // the large icon.
            if ((int)Android.OS.Build.VERSION.SdkInt > 23)
            {
                using (var tmpIcon = Android.Graphics.Drawables.Icon.CreateWithBitmap(bm))
                    builder.SetSmallIcon(tmpIcon);
            }
            else
                builder.SetLargeIcon(bm);
        }

        /// <summary>
        /// "activeDate" defaults to today so a first run does not trigger the day rollover.
        /// </summary>
        protected void LoadAllSet()
        {
            var prefs = Android.App.Application.Context.GetSharedPreferences("ITMSettings", FileCreationMode.Private);

            option_alertMobile = prefs.GetBoolean("alertMobile", true);
            option_signalStrength = prefs.GetBoolean("signalStrength", true);
            
            accumulatedTrafficDown = prefs.GetLong("dailyDown", 0);
            accumulatedTrafficUp = prefs.GetLong("dailyUp", 0);
            startedDate = prefs.GetInt("activeDate", System.DateTime.Now.Day);
            
            prefs.Dispose();
        }
        protected void SaveTodayAllSet()
        {
            var prefs = Android.App.Application.Context.GetSharedPreferences("ITMSettings", FileCreationMode.Private);
            var preEditor = prefs.Edit();
            
            preEditor.PutLong("dailyDown", accumulatedTrafficDown);
            preEditor.PutLong("dailyUp", accumulatedTrafficUp);
            preEditor.PutInt("activeDate", startedDate);

            preEditor.Commit();
            prefs.Dispose();
            preEditor.Dispose();
        }
        /// <summary>
        /// This writes the same totals as SaveTodayAllSet but leaves "activeDate" unchanged.
        /// </summary>
        protected void SaveTodayTrafficSet()
        {
            var prefs = Android.App.Application.Context.GetSharedPreferences("ITMSettings", FileCreationMode.Private);
            var preEditor = prefs.Edit();

            preEditor.PutLong("dailyDown", accumulatedTrafficDown);
            preEditor.PutLong("dailyUp", accumulatedTrafficUp);

            preEditor.Commit();
            prefs.Dispose();
            preEditor.Dispose();
        }
        /// <summary>
        /// "prevDown" and "prevUp" are the keys MainActivity.LoadSetUI shows as the previous day.
        /// </summary>
        protected void SavePreviousDaySet()
        {
            var prefs = Android.App.Application.Context.GetSharedPreferences("ITMSettings", FileCreationMode.Private);
            var preEditor = prefs.Edit();

            preEditor.PutLong("prevDown", accumulatedTrafficDown);
            preEditor.PutLong("prevUp", accumulatedTrafficUp);

            preEditor.Commit();
            prefs.Dispose();
            preEditor.Dispose();
        }
        
        /// <summary>
        /// Clearing isStarted lets the activity and boot receiver start the service again, and
        /// unsubscribing stops the plugin from calling into this destroyed instance.
        /// </summary>
        public override void OnDestroy()
        {
            isStarted = false;

            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityTypeChanged -= Current_ConnectivityTypeChanged;
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;

            if (MainActivity.UIActive)
                MainActivity.tvDebugInfo.Text = "---";

            System.GC.Collect();
            System.GC.Collect();

            base.OnDestroy();
        }

        /// <summary>
        /// The service is only started, never bound.
        /// </summary>
        public override IBinder OnBind(Intent intent) => null;

        /// <summary>
        /// INIT is the default value, so no real state matches before the first connectivity
        /// update.
        /// </summary>
        enum NetworkStatus
        {
            INIT,
            WIFI,
            MOBILE,
            NONE
        }
    }
}
