using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ITM.Tests
{
    // Each test runs the app on the stand-in device with its own settings folder and traffic counters
    public class AppTests : IDisposable
    {
        /// <summary>
        /// A new folder for every test, since xUnit builds one instance per test; it holds
        /// ITMSettings and the counters file dev, and Dispose deletes it with all its contents.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory("itm").FullName;

        public AppTests()
        {
            Environment.SetEnvironmentVariable("ANDROID_DATA", folder);
            // TrafficStats reads this file in place of /proc/net/dev, and SetTraffic(0, 0) fills
            // it so the counters start at zero.
            Environment.SetEnvironmentVariable("PROC_NET_DEV", Path.Combine(folder, "dev"));
            SetTraffic(0, 0);
        }

        public void Dispose()
        {
            // With isStarted cleared the running service ends itself, which the restart in
            // BootStartsTheServiceWithTheTrafficSinceBoot also relies on; Run closes any open
            // activity and waits until Device.Services is empty, failing after 5 s.
            NotificationService.isStarted = false;
            Run(() => { if (Device.Activity != null) Device.Back(); }, () => Device.Services.Count == 0);
            // Device is static and shared by every test, so its lists and network go back to the
            // values it starts with.
            Device.Notifications.Clear(); Device.Toasts.Clear(); Device.Dialogs.Clear();
            Device.NetworkType = ConnectivityType.Wifi; Device.Ssid = "AndroidWifi"; Device.Rssi = -50;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The notification under id 64, or null when there is none, as after StopService removes
        /// it.
        /// </summary>
        static Notification Shown => Device.Notifications.GetValueOrDefault(64);

        // Runs action on the main looper's thread, then the looper until done holds
        static void Run(Action action, Func<bool> done)
        {
            // Set before action, so that work the action posts through the current context lands
            // in the main looper's queue and runs inside Loop.
            SynchronizationContext.SetSynchronizationContext(Looper.MainLooper);
            action();
            Assert.True(Looper.MainLooper.Loop(done, 5000));
        }

        /// <summary>
        /// Done once the started activity has led to the first notification.
        /// </summary>
        static void Open() => Run(() => Device.StartActivity(new Intent(Application.Context, typeof(MainActivity))), () => Shown != null);

        static void NextUpdate()
        {
            // Waits for a different Notification object under id 64, so each update must post a
            // new instance.
            var shown = Shown;
            Run(() => { }, () => Shown != shown);
        }

        /// <summary>
        /// TrafficStats skips the two header lines and lo, so SetTraffic(5000000, 20000) reads as
        /// 5000000 bytes received and 20000 sent.
        /// </summary>
        void SetTraffic(long down, long up) => File.WriteAllText(Path.Combine(folder, "dev"),
            "Inter-|   Receive                                                |  Transmit\n" +
            " face |bytes    packets errs drop fifo frame compressed multicast|bytes    packets errs drop fifo colls carrier compressed\n" +
            "    lo: 777777 9 0 0 0 0 0 0 777777 9 0 0 0 0 0 0\n" +
            $"  eth0: {down} 9 0 0 0 0 0 0 {up} 9 0 0 0 0 0 0\n");

        /// <summary>
        /// With lines it overwrites the settings file first; without them it only reads the file,
        /// which throws if the file was never written.
        /// </summary>
        string[] Settings(params string[] lines)
        {
            var file = Path.Combine(folder, "ITMSettings");
            if (lines.Length > 0)
                File.WriteAllLines(file, lines);
            return File.ReadAllLines(file);
        }

        [Fact]
        public void OpeningTheAppShowsTheSavedStateAndStartsTheService()
        {
            Settings("prevDown=1500000", "signalStrength=False");
            Open();

            // alertMobile and runOnBoot are not in the file and come up true; prevDown=1500000
            // shows as 1.5MB and the missing prevUp as 0B.
            Assert.True(MainActivity.alertMobileSwitch.Checked);
            Assert.False(MainActivity.signalStrengthSwitch.Checked);
            Assert.True(MainActivity.onBootSwitch.Checked);
            Assert.Equal("1.5MB", MainActivity.prevDown.Text);
            Assert.Equal("0B", MainActivity.prevUp.Text);
            Assert.Equal(NotificationService.DEF_CHANNEL, Shown.ChannelId);
            Assert.Equal("Traffic Meter", Device.Channels[NotificationService.DEF_CHANNEL].Name);
        }

        [Fact]
        public void TheMeterShowsSpeedsAndTodaysTotalsEverySecond()
        {
            Open();
            SetTraffic(5000000, 20000);
            NextUpdate();

            // The pattern also accepts 4.9MB/s and 19KB/s for the speeds, while the bracketed
            // totals must be exact.
            Assert.Matches(@"^D: (4\.9|5)MB/s\(5MB\)  \|  U: (19|20)KB/s\(20KB\)$", Shown.Text);
            Assert.Equal("MB/s", ((Icon)Shown.SmallIcon).Texts[1]);
            Assert.Equal("5MB", MainActivity.dailyDown.Text);
            Assert.Equal("20KB", MainActivity.dailyUp.Text);
            Assert.EndsWith("ms", MainActivity.tvDebugInfo.Text);
            Assert.Contains("dailyDown=5000000", Settings());

            // An update that fails, here on a counter line cut short, is tracked and the next ones come as ever
            File.WriteAllText(Path.Combine(folder, "dev"), "\n\n  eth0: 6000000\n");
            // Runs the looper for 1.5 s with no end condition, so an update meets the cut line;
            // the false result is ignored.
            Looper.MainLooper.Loop(() => false, 1500);
            SetTraffic(6000000, 20000);
            NextUpdate();
            Assert.Equal("6MB", MainActivity.dailyDown.Text);

            // With the activity closed, sending the notification's content intent opens
            // MainActivity again through Device.StartActivity.
            Device.Back();
            Shown.ContentIntent.Send();
            Assert.IsType<MainActivity>(Device.Activity);
        }

        [Fact]
        public void TheTitleNamesTheNetwork()
        {
            Open();
            NextUpdate();
            // At -50 dBm the title shows 100% and at -70 dBm 66%; a mobile network drops the
            // percentage and adds one toast.
            Assert.Equal("AndroidWifi 100%", Shown.Title);

            Device.SetNetwork(ConnectivityType.Wifi, "Home", -70);
            NextUpdate();
            Assert.Equal("Home 66%", Shown.Title);

            Device.SetNetwork(ConnectivityType.Mobile);
            NextUpdate();
            Assert.Equal("MOBILE", Shown.Title);
            Assert.Equal(new[] { "Mobile is Active!" }, Device.Toasts);

            Device.SetNetwork(ConnectivityType.Ethernet);
            NextUpdate();
            Assert.Equal("Unkown or Unsupported connection", Shown.Title);

            Device.SetNetwork(null);
            NextUpdate();
            Assert.Equal("No Network Detected", Shown.Title);
            Assert.Equal("D: ---(0B)  |  U: ---(0B)", Shown.Text);
        }

        [Fact]
        public void ANewDayMakesTodaysTotalsThePreviousDays()
        {
            // activeDate holds only the day of the month, and yesterday's day makes an update copy
            // the daily totals into the previous ones.
            Settings("dailyDown=1500000", "dailyUp=2000", "activeDate=" + DateTime.Now.AddDays(-1).Day);
            Open();
            NextUpdate();

            Assert.Equal("1.5MB", MainActivity.prevDown.Text);
            Assert.Equal("2KB", MainActivity.prevUp.Text);
            Assert.Contains("prevDown=1500000", Settings());

            // Only after a further update do the daily totals read 0 and activeDate hold today's
            // day.
            NextUpdate();
            Assert.Equal("0B", MainActivity.dailyDown.Text);
            Assert.Contains("dailyDown=0", Settings());
            Assert.Contains("activeDate=" + DateTime.Now.Day, Settings());
        }

        [Fact]
        public void TheSwitchesActAtOnceAndAreSavedWithTheScreen()
        {
            Open();
            MainActivity.signalStrengthSwitch.Tap();
            NextUpdate();
            Assert.Equal("AndroidWifi", Shown.Title);

            MainActivity.alertMobileSwitch.Tap();
            Device.SetNetwork(ConnectivityType.Mobile);
            // SetNetwork raises the stub's connectivity events on this thread before this check;
            // with alertMobile off no toast is added.
            Assert.Empty(Device.Toasts);

            MainActivity.onBootSwitch.Tap();
            Device.Back();
            // Back calls OnDestroy, which writes the three switches as the last three lines of the
            // file, in this order.
            Assert.Equal(new[] { "alertMobile=False", "signalStrength=False", "runOnBoot=False" }, Settings()[^3..]);
        }

        [Fact]
        public void TheButtonStopsAndStartsTheService()
        {
            Open();
            // The text changes at once, but the service ends later, so Run waits for
            // Device.Services to empty before the debug text and notification are checked.
            MainActivity.buttonToggleService.Tap();
            Assert.Equal("Start Service", MainActivity.buttonToggleService.Text);
            Run(() => { }, () => Device.Services.Count == 0);
            Assert.Equal("---", MainActivity.tvDebugInfo.Text);
            Assert.Null(Shown);

            // The second tap runs inside Run so the restarted service's work goes through the main
            // looper.
            Run(MainActivity.buttonToggleService.Tap, () => Shown != null);
            Assert.Equal("Stop Service", MainActivity.buttonToggleService.Text);
            NextUpdate();
            Assert.Equal("AndroidWifi 100%", Shown.Title);
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            Open();
            // Menu.Items is keyed by the item's id name and was filled when StartActivity called
            // OnCreateOptionsMenu.
            Device.Activity.OnOptionsItemSelected(Device.Activity.Menu.Items["action_about"]);

            var dialog = Assert.Single(Device.Dialogs);
            Assert.Equal("Version 1.0", dialog.Title);
            Assert.Equal("Shows the download and upload speed and the traffic of the day in a notification.", dialog.Message);
            Assert.Equal("Close", dialog.NeutralButton);
        }

        [Fact]
        public void BootStartsTheServiceWithTheTrafficSinceBoot()
        {
            SetTraffic(2000000, 3000);
            // Counters already at 2000000 and 3000 at boot become the day's totals, and with no
            // change since, both speeds read 0B/s.
            Run(() => Device.Broadcast(typeof(BootReceiver), Intent.ActionBootCompleted), () => Shown != null);
            NextUpdate();

            Assert.Equal("D: 0B/s(2MB)  |  U: 0B/s(3KB)", Shown.Text);

            // Android restarts the sticky service it stopped with no intent: the saved totals go on
            NotificationService.isStarted = false;
            Run(() => { }, () => Device.Services.Count == 0);
            Run(() => Device.StartService(typeof(NotificationService), null), () => Shown != null);
            NextUpdate();
            Assert.Equal("D: 0B/s(2MB)  |  U: 0B/s(3KB)", Shown.Text);
        }

        [Fact]
        public void BootObeysRunOnBootButAnUpdateDoesNot()
        {
            Settings("runOnBoot=False");
            // done holds at once, so Loop runs no posted work and only what the broadcast itself
            // does counts.
            Run(() => Device.Broadcast(typeof(BootReceiver), Intent.ActionBootCompleted), () => true);
            Assert.Empty(Device.Services);

            Run(() => Device.Broadcast(typeof(BootReceiver), Intent.ActionMyPackageReplaced), () => Shown != null);
            var shown = Shown;
            // A second package-replaced broadcast, handled without the looper, leaves the same
            // notification object in place.
            Device.Broadcast(typeof(BootReceiver), Intent.ActionMyPackageReplaced);
            Assert.Same(shown, Shown);
        }

        static (float, string) Total(double bytes) => (NotificationService.ConvertTrafficValuesTotal(bytes, out var unit), unit);

        [Fact]
        public void TrafficValuesTakeTheUnitOfTheirSize()
        {
            // Units step by 1000: 19600 bytes gives 20 KB, 1549999 gives 1.5 MB and 1.5E+9 gives
            // 1.5 GB, while negative input gives 0 B.
            Assert.Equal((0f, "B"), Total(-5));
            Assert.Equal((999f, "B"), Total(999));
            Assert.Equal((20f, "KB"), Total(19600));
            Assert.Equal((1.5f, "MB"), Total(1549999));
            Assert.Equal((1.5f, "GB"), Total(1.5E+9));
            // Speeds take the same steps with /s added, so 2E+9 gives 2 GB/s.
            Assert.Equal(2f, NotificationService.ConvertTrafficValues(2E+9, out var unit));
            Assert.Equal("GB/s", unit);
        }
    }
}
