// Small working replacement of Xam.Plugin.Connectivity: CrossConnectivity.Current computes IsConnected and
// ConnectionTypes from the device's ConnectivityManager and raises both events when the device's network changes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    /// <summary>
    /// The library's ConnectionType also has Desktop, Wimax and Bluetooth, so here Ethernet and any
    /// other type falls to Other.
    /// </summary>
    public enum ConnectionType { Cellular, WiFi, Other }

    public class ConnectivityChangedEventArgs : EventArgs { }

    public class ConnectivityTypeChangedEventArgs : EventArgs
    {
        public IEnumerable<ConnectionType> ConnectionTypes { get; init; }
    }
}

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        CrossConnectivity() => Android.Device.NetworkChanged += () =>
        {
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs());
            ConnectivityTypeChanged?.Invoke(this, new ConnectivityTypeChangedEventArgs { ConnectionTypes = ConnectionTypes });
        };

        public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
        public event EventHandler<ConnectivityTypeChangedEventArgs> ConnectivityTypeChanged;

        static NetworkInfo Active => ((ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService)).ActiveNetworkInfo;

        public bool IsConnected => Active != null;

        public IEnumerable<ConnectionType> ConnectionTypes => Active?.Type switch
        {
            null => new ConnectionType[0],
            ConnectivityType.Wifi => new[] { ConnectionType.WiFi },
            ConnectivityType.Mobile => new[] { ConnectionType.Cellular },
            _ => new[] { ConnectionType.Other }
        };
    }
}
