// The host's part on this machine: taps the launcher icon (or, with "boot", switches the device on), then runs
// each line of standard input on the main looper and prints what the device shows. README.md lists the lines.
using System;
using System.Threading;
using Android;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Widget;

// Opens the app on the main looper, either by tapping the launcher or by sending the boot
// broadcast, and prints the device's state. A background thread reads standard input and posts
// each line to the main looper as one unit of work that acts on the device and then prints again.
// The main thread stays in Loop until the quit flag is set. The device is touched only from work
// running on the main thread.
var launcher = new Intent(Android.App.Application.Context, typeof(ITM.MainActivity));
// The flag is set only by work posted to the main looper, and it is read by Loop on that same
// thread.
var quit = false;

Looper.MainLooper.Post(_ =>
{
    if (args.Length > 0 && args[0] == "boot")
        Device.Broadcast(typeof(BootReceiver), Intent.ActionBootCompleted);
    else
        Device.StartActivity(launcher);
    Print();
}, null);

new Thread(() =>
{
    string line;
    // The loop also ends at end of input, when ReadLine gives null, and a "quit" with surrounding
    // spaces still counts.
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
        // Repeated spaces yield no empty words, and a blank line yields an empty array. For
        // example, "  wifi  Home  -60 " gives ["wifi", "Home", "-60"].
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A new words array is made on each pass, so each posted unit of work keeps the words of
        // its own line.
        Looper.MainLooper.Post(_ => { Do(words); Print(); }, null);
    }
    // The flag is posted behind every earlier line, so the queue runs all of them before Loop
    // returns.
    Looper.MainLooper.Post(_ => quit = true, null);
}) { IsBackground = true }.Start();

Looper.MainLooper.Loop(() => quit);

void Do(string[] words)
{
    // Only these four exception types are caught, for a missing view, item or word, or a bad
    // number. Any other exception leaves the posted work and propagates out of Loop.
    try
    {
        // An empty word array is treated as the "" case, which does nothing.
        switch (words.Length > 0 ? words[0] : "")
        {
            case "": break;
            case "tap": Device.Activity.Views[words[1]].Tap(); break;
            case "menu": Device.Activity.OnOptionsItemSelected(Device.Activity.Menu.Items[words[1]]); break;
            case "back": Device.Back(); break;
            case "open": Device.StartActivity(launcher); break;
            case "notification": Device.Notifications[64].ContentIntent.Send(); break;
            // "wifi" needs a name and a whole-number signal. A missing word throws
            // IndexOutOfRangeException and a non-number throws FormatException, and both are
            // reported below.
            case "wifi": Device.SetNetwork(ConnectivityType.Wifi, words[1], int.Parse(words[2])); break;
            case "mobile": Device.SetNetwork(ConnectivityType.Mobile); break;
            case "ethernet": Device.SetNetwork(ConnectivityType.Ethernet); break;
            case "offline": Device.SetNetwork(null); break;
            default: Console.WriteLine("unknown line: " + string.Join(' ', words)); break;
        }
    }
    catch (Exception e) when (e is NullReferenceException || e is System.Collections.Generic.KeyNotFoundException || e is IndexOutOfRangeException || e is FormatException)
    {
        Console.WriteLine("cannot do that now: " + string.Join(' ', words));
    }
}

void Print()
{
    // A small icon that is an Icon prints its drawn texts. Any other small icon, a drawable id,
    // prints as the fixed name "itmicon".
    if (Device.Notifications.TryGetValue(64, out var notification))
        Console.WriteLine("notification: {0} | {1} | icon: {2}", notification.Title, notification.Text,
            notification.SmallIcon is Icon icon ? string.Join(" / ", icon.Texts) : "itmicon");
    else
        Console.WriteLine("notification: none");

    if (Device.Activity == null)
        Console.WriteLine("screen: closed");
    else
        foreach (var (id, view) in Device.Activity.Views)
            if (view is TextView textView)
                Console.WriteLine("  {0}: {1}", id, view is Switch sw ? (sw.Checked ? "on" : "off") : textView.Text);

    foreach (var toast in Device.Toasts)
        Console.WriteLine("toast: " + toast);
    foreach (var dialog in Device.Dialogs)
        Console.WriteLine("dialog: {0} | {1} | [{2}]", dialog.Title, dialog.Message, dialog.NeutralButton);
    // Toasts and dialogs are cleared after printing, so each one is printed once.
    Device.Toasts.Clear();
    Device.Dialogs.Clear();
}
