using System.Linq;
using System.Net.NetworkInformation;

namespace TorroFen.Common
{
    internal static class NetworkHelper
    {
        /// <summary>
        /// The first local TCP port from start on that no listener holds.
        /// </summary>
        internal static int GetAvailablePort(int start)
        {
            var used = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(x => x.Port).ToHashSet();
            var port = start;
            while (used.Contains(port))
            {
                port++;
            }
            return port;
        }
    }
}
