/*
 * Reads the machine's network adapters into plain records of their IPv4 address, IPv4 gateway
 * and MAC address, and holds two small text helpers used with addresses and rule lines.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TorroFen.Common
{
    public class NetworkAdapterInformation
    {
        public string? IPv4Address { get; set; }

        public string? IPv4Gateway { get; set; }

        public string? MACAddress { get; set; }
    }

    internal static class NetworkAdapter
    {
        /// <summary>
        /// With operationalOnly, adapters that are not up are left out.
        /// </summary>
        internal static NetworkAdapterInformation[] GetNetworkAdapterInformation(bool operationalOnly)
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(x => !operationalOnly || x.OperationalStatus == OperationalStatus.Up)
                .Select(x =>
                {
                    var properties = x.GetIPProperties();
                    return new NetworkAdapterInformation
                    {
                        IPv4Address = properties.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString(),
                        IPv4Gateway = properties.GatewayAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString(),
                        MACAddress = x.GetPhysicalAddress().ToString()
                    };
                })
                .ToArray();
        }

        /// <summary>
        /// Puts an IPv6 address in brackets, so that a port can follow it; other text is returned
        /// as it is.
        /// </summary>
        internal static string FormatIP(string ip)
        {
            return IPAddress.TryParse(ip, out var address) && address.AddressFamily == AddressFamily.InterNetworkV6 ? $"[{ip}]" : ip;
        }

        internal static bool ContainsEx(string text, string value, StringComparison comparison)
        {
            return text.IndexOf(value, comparison) >= 0;
        }
    }
}
