/*
 * Starts the traffic-meter service after the device boots (normal, locked or quick boot) or after
 * the app package is replaced, doing nothing if the service's static started flag is already set.
 * On boot it passes the system-wide received and sent byte counts as extras and starts only when
 * the stored "runOnBoot" preference is true, which defaults to true; after a package update it
 * starts unconditionally.
 */
using Android.App;
using Android.Content;

[BroadcastReceiver(Enabled = true, DirectBootAware = true, Exported = true)]
[IntentFilter(new string[] { Android.Content.Intent.ActionBootCompleted, Android.Content.Intent.ActionLockedBootCompleted, Android.Content.Intent.ActionMyPackageReplaced, "android.intent.action.QUICKBOOT_POWERON", "com.htc.intent.action.QUICKBOOT_POWERON" })]
public class BootReceiver : BroadcastReceiver
{
    public override void OnReceive(Context context, Intent intent)
    {
        if (ITM.NotificationService.isStarted)
            return;

        Microsoft.AppCenter.AppCenter.Start("APPCENTER_APP_SECRET", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));

        var timedIntent = new Intent(context, typeof(ITM.NotificationService));

        if ((intent.Action.Equals(Android.Content.Intent.ActionBootCompleted))     ||
            intent.Action.Equals(Android.Content.Intent.ActionLockedBootCompleted)  ||
            intent.Action.Equals("android.intent.action.QUICKBOOT_POWERON")         ||
            intent.Action.Equals("com.htc.intent.action.QUICKBOOT_POWERON"))
        {
            // TrafficStats totals count from device boot, so these values are the traffic already
            // used since startup, which the service adds to its daily totals.
            timedIntent.PutExtra("aDownBootup", Android.Net.TrafficStats.TotalRxBytes);
            timedIntent.PutExtra("aUpBootup", Android.Net.TrafficStats.TotalTxBytes);

            var prefs = Android.App.Application.Context.GetSharedPreferences("ITMSettings", FileCreationMode.Private);
            bool onBootOption = prefs.GetBoolean("runOnBoot", true);
            prefs.Dispose();

            if (onBootOption)
            {
                StartServiceReliable(timedIntent);
            }
        }
        else if (intent.Action.Equals(Android.Content.Intent.ActionMyPackageReplaced))
        {
            StartServiceReliable(timedIntent);
        }
    }

    private void StartServiceReliable(Intent timedIntent)
    {
        // From API 26 a background start must go through StartForegroundService; the service then
        // calls StartForeground itself.
        if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
            Android.App.Application.Context.StartForegroundService(timedIntent);
        else
            Android.App.Application.Context.StartService(timedIntent);
    }
}
