/*
 * Routes for the TUN adapter: the adapter's interface index, CIDR entries turned into network and
 * prefix length, and IPForwardRow lists added to or deleted from the routing table with route.exe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using TorroFen.Controllers;
using TorroFen.Utils;

namespace GameAccelerator
{
    internal static class RouteHelper
    {
        internal static int GetInterfaceIndex(string name)
        {
            return NetworkInterface.GetAllNetworkInterfaces().First(x => x.Name == name).GetIPProperties().GetIPv4Properties().Index;
        }

        /// <summary>
        /// Parses "a.b.c.d/n", four parts and n from 0 to 32. The network has the host bits cleared, so
        /// "10.1.2.3/24" gives "10.1.2.0" and 24.
        /// </summary>
        internal static bool TryParseIPNetwork(string text, out string network, out byte cidr)
        {
            network = string.Empty;
            cidr = 0;
            var parts = text.Trim().Split('/');
            if (parts.Length != 2 || parts[0].Count(x => x == '.') != 3
                || !IPAddress.TryParse(parts[0], out var address) || address.AddressFamily != AddressFamily.InterNetwork
                || !byte.TryParse(parts[1], out cidr) || cidr > 32)
            {
                cidr = 0;
                return false;
            }
            network = new IPAddress(IpToUint(address) & MaskOf(cidr)).ToString();
            return true;
        }

        /// <summary>
        /// The address as IP_FORWARDROW holds it: its four bytes in network order, read as one
        /// number on this machine.
        /// </summary>
        internal static uint IpToUint(IPAddress address)
        {
            return BitConverter.ToUInt32(address.GetAddressBytes(), 0);
        }

        internal static void CreateIpForwardEntry(List<IPForwardRow> rows)
        {
            foreach (var row in rows)
            {
                Snippets.RunApp("route", $"add {new IPAddress(row._dest)} mask {new IPAddress(MaskOf(row._mask))} {new IPAddress(row._gateway)} if {row._index}", true);
            }
        }

        internal static void DeleteIpForwardEntry(List<IPForwardRow> rows)
        {
            foreach (var row in rows)
            {
                Snippets.RunApp("route", $"delete {new IPAddress(row._dest)} mask {new IPAddress(MaskOf(row._mask))} {new IPAddress(row._gateway)}", true);
            }
        }

        /// <summary>
        /// The mask of a prefix length, in the same byte order as IpToUint.
        /// </summary>
        private static uint MaskOf(byte cidr)
        {
            return cidr == 0 ? 0u : (uint)IPAddress.HostToNetworkOrder(unchecked((int)(uint.MaxValue << (32 - cidr))));
        }
    }
}
