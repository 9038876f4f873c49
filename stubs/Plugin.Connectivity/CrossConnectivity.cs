// Stand-in for the Plugin.Connectivity package (not served here): only the members FENRELIA calls.
// IsConnected reports this machine's real network state.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}
