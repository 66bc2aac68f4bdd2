// Stand-in of the Android platform (Android.Content, .PM, .Res): only the members the app calls. Resources and
// the manifest are read from the app's files in the program's folder, through the app's Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.Net.Wifi;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification", WifiService = "wifi", ConnectivityService = "connectivity";

        public Context ApplicationContext => Application.Context;
        public string PackageName => (string)PackageManager.Manifest.Attribute("package");
        public PackageManager PackageManager => new PackageManager();
        public Resources Resources => new Resources();
        public string GetString(int resId) => Resources.GetString(resId);
        public void StartService(Intent service) => Device.StartService(service);
        /// <summary>
        /// This stub sets no time limit for the service to call StartForeground, unlike Android,
        /// which stops an app whose foreground service does not call it in time.
        /// </summary>
        public void StartForegroundService(Intent service) => Device.StartService(service);
        /// <summary>
        /// Each call reads the file into a new object and ignores the mode, unlike Android, which
        /// hands out one shared instance for each name.
        /// </summary>
        public SharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public object GetSystemService(string name) => name switch
        {
            NotificationService => new NotificationManager(),
            WifiService => new WifiManager(),
            ConnectivityService => new ConnectivityManager(),
            _ => null
        };
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionLockedBootCompleted = "android.intent.action.LOCKED_BOOT_COMPLETED";
        public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";
        readonly Dictionary<string, long> extras = new Dictionary<string, long>();

        public Intent(string action) => Action = action;
        public Intent(Context packageContext, Type type) => Component = type;
        public string Action { get; }
        public Type Component { get; }
        /// <summary>
        /// The flags are dropped in this stub, unlike Android, which keeps them on the intent.
        /// </summary>
        public void AddFlags(ActivityFlags flags) { }
        public void PutExtra(string name, long value) => extras[name] = value;
        public long GetLongExtra(string name, long defaultValue) => extras.TryGetValue(name, out var value) ? value : defaultValue;
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public enum FileCreationMode { Private }

    public class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool DirectBootAware { get; set; }
        public bool Exported { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    // One plain text file a name, key=value a line, under the folder in ANDROID_DATA (default: data/ in the
    // program's folder). Edit() gives a copy whose changes Commit() writes.
    public class SharedPreferences : Java.Lang.Object
    {
        readonly string name, file;
        readonly Dictionary<string, string> values;

        public SharedPreferences(string name)
        {
            var folder = Environment.GetEnvironmentVariable("ANDROID_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
            Directory.CreateDirectory(folder);
            this.name = name;
            file = Path.Combine(folder, name);
            values = File.Exists(file) ? File.ReadLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }

        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var value) ? bool.Parse(value) : defValue;
        public long GetLong(string key, long defValue) => values.TryGetValue(key, out var value) ? long.Parse(value) : defValue;
        public int GetInt(string key, int defValue) => values.TryGetValue(key, out var value) ? int.Parse(value) : defValue;
        /// <summary>
        /// The copy reads the file again. A Commit through it does not change this object's values,
        /// unlike Android, where committed edits show in the instance they came from.
        /// </summary>
        public SharedPreferences Edit() => new SharedPreferences(name);
        public void PutBoolean(string key, bool value) => values[key] = value.ToString();
        public void PutLong(string key, long value) => values[key] = value.ToString();
        public void PutInt(string key, int value) => values[key] = value.ToString();
        public void Commit() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { UserPortrait }

    public class PackageManager
    {
        internal static XElement Manifest => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root;

        /// <summary>
        /// The package name and flags are ignored, unlike Android, which throws
        /// NameNotFoundException for an unknown package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) =>
            new PackageInfo { VersionName = (string)Manifest.Attribute(Resources.AndroidXml + "versionName") };
    }

    public class PackageInfo
    {
        public string VersionName;
    }
}

namespace Android.Content.Res
{
    // Resources/<kind>/<name>.xml in the program's folder; names and ids through the app's Resource class
    public class Resources
    {
        internal static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";
        static readonly Type designer = AppDomain.CurrentDomain.GetAssemblies()
            .SelectMany(assembly => assembly.GetCustomAttributes<Android.Runtime.ResourceDesignerAttribute>().Select(attribute => assembly.GetType(attribute.FullName)))
            .First();

        /// <summary>
        /// An unknown id throws InvalidOperationException, unlike Android, which throws
        /// Resources.NotFoundException.
        /// </summary>
        public string GetString(int id) =>
            Xml("Values", "strings").Elements("string").First(element => (string)element.Attribute("name") == Name("String", id)).Value;

        internal static string Name(string kind, int id) => designer.GetNestedType(kind).GetFields().First(field => (int)field.GetValue(null) == id).Name;

        internal static XElement Xml(string kind, string name) =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", kind.ToLowerInvariant(), name + ".xml")).Root;

        internal static XElement Xml(string kind, int id) => Xml(kind, Name(kind, id));

        // android:id="@+id/name": its name, and its value in Resource.Id
        internal static string IdName(XElement element) => ((string)element.Attribute(AndroidXml + "id"))?.Split('/')[1];
        internal static int Id(string name) => (int)designer.GetNestedType("Id").GetField(name).GetValue(null);
    }
}
