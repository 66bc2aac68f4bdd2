// Stand-in of the Android platform (Android.OS, Android.Runtime, Android.Util, Java.Lang): only what the app uses,
// and the main looper that runs the app's posted work on the main thread.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public class Bundle { }

    public interface IBinder { }

    public static class Build
    {
        public static class VERSION
        {
            public static int SdkInt = 28;
        }
    }

    public class Looper : SynchronizationContext
    {
        public static readonly Looper MainLooper = new Looper();
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        // Runs the posted work on the calling thread, which becomes the main thread, until done() holds (true)
        // or timeoutMs have passed (false)
        public bool Loop(Func<bool> done, int timeoutMs = Timeout.Infinite)
        {
            SetSynchronizationContext(this);
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (timeoutMs >= 0 && clock.ElapsedMilliseconds > timeoutMs)
                    return false;
                if (queue.TryTake(out var work, 50))
                    work();
            }
            return true;
        }
    }
}

namespace Android.Runtime
{
    // Names the app's Resource class, as Xamarin's resource designer does
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) => FullName = fullName;
        public string FullName { get; }
    }
}

namespace Android.Util
{
    // The app imports this namespace and calls nothing in it; a namespace exists only through a type
    class Namespace { }
}

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { }
    }
}
