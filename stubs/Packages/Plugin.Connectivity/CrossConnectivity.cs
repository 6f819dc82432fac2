// Stand-in for Plugin.Connectivity (not served here): CrossConnectivity.Current.IsConnected, as SKViewModelBase reads it.
// Connected means a network interface other than loopback is up; the setting CONNECTIVITY_CONNECTED (true/false) overrides it.
using System;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        public bool IsConnected
        {
            get
            {
                bool connected;
                if (bool.TryParse(Environment.GetEnvironmentVariable("CONNECTIVITY_CONNECTED"), out connected))
                    return connected;
                return NetworkInterface.GetIsNetworkAvailable();
            }
        }
    }
}
