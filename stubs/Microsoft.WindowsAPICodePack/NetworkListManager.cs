// Stand-in for Microsoft.WindowsAPICodePack.Net.NetworkListManager of the Windows API Code Pack,
// which is not served: only IsConnectedToInternet, handed on to System.Net.NetworkInformation.
using System.Net.NetworkInformation;

namespace Microsoft.WindowsAPICodePack.Net
{
    public static class NetworkListManager
    {
        public static bool IsConnectedToInternet => NetworkInterface.GetIsNetworkAvailable();
    }
}
