/*
 * The launcher screen shows today's and the previous day's traffic and holds switches for
 * mobile-data alerts, Wi-Fi signal percentage and start on boot. Its views are static fields so
 * NotificationService can write to them directly, but only while the static UIActive flag is true;
 * OnCreate sets the flag after the views are assigned, and OnDestroy clears it. Switch changes go
 * straight into the service's static option fields, while the "ITMSettings" shared preferences are
 * read in LoadSetUI on creation and written only by SaveSet in OnDestroy. Creating the activity
 * also starts the service if it is not already running.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;


namespace ITM
{
    [Activity(Label = "@string/app_name", Icon = "@drawable/itmicon", 
                ScreenOrientation = ScreenOrientation.UserPortrait, MainLauncher = true)]
    public class MainActivity : AppCompatActivity
    {

        /// <summary>
        /// NotificationService checks this before touching any static view below; it is true only
        /// between the end of OnCreate and OnDestroy.
        /// </summary>
        public static bool UIActive;
        public static TextView tvDebugInfo, dailyDown, dailyUp, prevDown, prevUp;
        public static Switch alertMobileSwitch, signalStrengthSwitch, onBootSwitch;
        public static Button buttonToggleService ,signalStrengthService, onBootService;
        Intent intent;

        protected override void OnCreate (Bundle savedInstanceState)
        {
            
            base.OnCreate (savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            tvDebugInfo = FindViewById<TextView>(Resource.Id.tvDebugInfo);
            dailyDown = FindViewById<TextView>(Resource.Id.dailyDown);
            dailyUp = FindViewById<TextView>(Resource.Id.dailyUp);
            prevDown = FindViewById<TextView>(Resource.Id.prevDown);
            prevUp = FindViewById<TextView>(Resource.Id.prevUp);
            alertMobileSwitch = FindViewById<Switch>(Resource.Id.alertMobileSwitch);
            alertMobileSwitch.CheckedChange += AlertMobileSwitch_CheckedChange;
            signalStrengthSwitch = FindViewById<Switch>(Resource.Id.signalStrengthSwitch);
            signalStrengthSwitch.CheckedChange += SignalStrengthSwitch_CheckedChange;
            onBootSwitch = FindViewById<Switch>(Resource.Id.onBootSwitch);
            onBootSwitch.CheckedChange += OnBootSwitch_CheckedChange;
            buttonToggleService = FindViewById<Button>(Resource.Id.toggleServiceButton);
            buttonToggleService.Click += ButtonToggleService_Click;

            // Runs after the handlers are attached, so any change to a switch's Checked state here
            // raises the handlers and pushes the stored options into the service's static fields.
            LoadSetUI();

            // The same intent is used by StartService_Reliable and the toggle button, and it is
            // disposed in OnDestroy.
            intent = new Intent(this, typeof(NotificationService));
            StartService_Reliable();

            // Set last so the service's once-a-second loop never writes to views that have not
            // been assigned yet.
            MainActivity.UIActive = true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.main_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_about)
            {
                Android.Support.V7.App.AlertDialog.Builder alertDialog = new Android.Support.V7.App.AlertDialog.Builder(this);
                // The dialog title is the package's version name, read from the package manager.
                alertDialog.SetTitle("Version " + Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0).VersionName);
                alertDialog.SetMessage(Resources.GetString(Resource.String.app_about_message));
                alertDialog.SetNeutralButton("Close", delegate { 
                    alertDialog.Dispose(); 
                });
                alertDialog.Show();
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Sends a start command only when the service's static isStarted is false, so reopening
        /// the screen while the service runs does not start it again; on API 26 and later it must
        /// be a foreground-service start.
        /// </summary>
        private void StartService_Reliable()
        {
            if (!ITM.NotificationService.isStarted)
            {
                Microsoft.AppCenter.AppCenter.Start("APPCENTER_APP_SECRET", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));

                if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
                    Android.App.Application.Context.StartForegroundService(intent);
                else
                    Android.App.Application.Context.StartService(intent);
            }
        }

        private void AlertMobileSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ITM.NotificationService.option_alertMobile = e.IsChecked;
        }
        private void SignalStrengthSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ITM.NotificationService.option_signalStrength = e.IsChecked;
            // Clearing conPerc drops the last Wi-Fi signal text once the percentage is no longer
            // wanted.
            if (!e.IsChecked)
                ITM.NotificationService.conPerc = "";
        }
        private void OnBootSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
        }
        /// <summary>
        /// Stopping only clears the shared flag: the service's loop sees it at its next tick, calls
        /// StopSelf and schedules nothing more. Starting sends a new start command, and the button
        /// label names the next action.
        /// </summary>
        private void ButtonToggleService_Click(object sender, EventArgs e)
        {
            if (ITM.NotificationService.isStarted)
            {
                buttonToggleService.Text = "Start Service";
                ITM.NotificationService.isStarted = false;
            }
            else
            {
                buttonToggleService.Text = "Stop Service";

                if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
                    Android.App.Application.Context.StartForegroundService(intent);
                else
                    Android.App.Application.Context.StartService(intent);

            }
        }

        /// <summary>
        /// Missing keys default to true for the switches and 0 for the totals; for example a stored
        /// prevDown of 1,500,000 becomes 1.5 with "MB", shown as "1.5MB", and a missing value shows
        /// "0B".
        /// </summary>
        protected void LoadSetUI()
        {
            var prefs = Android.App.Application.Context.GetSharedPreferences("ITMSettings", FileCreationMode.Private);
            
            alertMobileSwitch.Checked = prefs.GetBoolean("alertMobile", true);
            signalStrengthSwitch.Checked = prefs.GetBoolean("signalStrength", true);
            onBootSwitch.Checked = prefs.GetBoolean("runOnBoot", true);
                        
            // The out variable sizeText declared here is reused for the upload line below.
            prevDown.Text = String.Format("{0}{1}", ITM.NotificationService.ConvertTrafficValuesTotal(prefs.GetLong("prevDown", 0), out string sizeText), sizeText);
            prevUp.Text = String.Format("{0}{1}", ITM.NotificationService.ConvertTrafficValuesTotal(prefs.GetLong("prevUp", 0), out sizeText), sizeText);

            prefs.Dispose();
        }

        /// <summary>
        /// These keys are the ones LoadSetUI reads back, and "alertMobile", "signalStrength" and
        /// "runOnBoot" are also read by the service and the boot receiver; Commit writes
        /// synchronously before the objects are disposed.
        /// </summary>
        protected void SaveSet()
        {
            var prefs = Android.App.Application.Context.GetSharedPreferences("ITMSettings", FileCreationMode.Private);
            var preEditor = prefs.Edit();

            if (alertMobileSwitch != null)
                preEditor.PutBoolean("alertMobile", alertMobileSwitch.Checked);
            if (signalStrengthSwitch != null)
                preEditor.PutBoolean("signalStrength", signalStrengthSwitch.Checked);
            if (onBootSwitch != null)
                preEditor.PutBoolean("runOnBoot", onBootSwitch.Checked);
            
            preEditor.Commit();
            prefs.Dispose();
            preEditor.Dispose();
        }

        protected override void OnDestroy()
        {
            // Settings are saved while the switches are still assigned, before the handlers are
            // detached.
            SaveSet();
            alertMobileSwitch.CheckedChange -= AlertMobileSwitch_CheckedChange;
            signalStrengthSwitch.CheckedChange -= SignalStrengthSwitch_CheckedChange;
            onBootSwitch.CheckedChange -= OnBootSwitch_CheckedChange;
            buttonToggleService.Click -= ButtonToggleService_Click;

            intent?.Dispose();
            // Cleared so the service stops writing into the views of a destroyed activity.
            MainActivity.UIActive = false;
            base.OnDestroy();
        }
    }
}
