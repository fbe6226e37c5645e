/*
 * Returns the first network interface that passes the caller's test; First throws
 * InvalidOperationException when none does.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TorroFen.Utils
{
    static class NetworkInterfaceUtils
    {
        internal static NetworkInterface Get(Func<NetworkInterface, bool> expression) =>
            NetworkInterface.GetAllNetworkInterfaces().First(expression);
    }
}
