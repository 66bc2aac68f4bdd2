// Stand-in of the Android platform (Android.Net, Android.Net.Wifi): the network is the stand-in device's, the
// traffic counters are this machine's.
using System;
using System.IO;
using System.Linq;

namespace Android.Net
{
    public enum ConnectivityType { Mobile, Wifi, Ethernet = 9 }

    public class NetworkInfo
    {
        public ConnectivityType Type;
    }

    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => Device.NetworkType is ConnectivityType type ? new NetworkInfo { Type = type } : null;
    }

    // Summed over every interface but lo, from the file in PROC_NET_DEV (default /proc/net/dev)
    public static class TrafficStats
    {
        public static long TotalRxBytes => Total(0);
        public static long TotalTxBytes => Total(8);

        static long Total(int column) =>
            File.ReadLines(Environment.GetEnvironmentVariable("PROC_NET_DEV") ?? "/proc/net/dev").Skip(2)
                .Select(line => line.Split(':')).Where(parts => parts[0].Trim() != "lo")
                .Sum(parts => long.Parse(parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)[column]));
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object
    {
        public string SSID;
        public int Rssi;
    }

    public class WifiManager
    {
        public WifiInfo ConnectionInfo => new WifiInfo { SSID = Device.Ssid, Rssi = Device.Rssi };

        // -100..-55 dBm linearly onto 0..numLevels-1
        public static int CalculateSignalLevel(int rssi, int numLevels) => Math.Clamp((rssi + 100) * (numLevels - 1) / 45, 0, numLevels - 1);
    }
}
