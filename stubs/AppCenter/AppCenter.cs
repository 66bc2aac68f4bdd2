// Plain stand-in of Microsoft.AppCenter: nothing is sent; TrackError writes the error to standard error.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// Both arguments are ignored here, so no service starts.
        /// </summary>
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) =>
            Console.Error.WriteLine("TrackError {0}: {1}", string.Join(", ", properties ?? new Dictionary<string, string>()), exception);
    }
}
