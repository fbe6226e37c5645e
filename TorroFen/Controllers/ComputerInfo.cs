/*
 * Finds the active network adapter and exposes its IPv4 address and MAC. IP returns the cached
 * public address, filling it from settings when empty. GetActiveIpAndMac and GetDefNetworkDetails
 * pass that address to Snippets.GetGatewayForDestination and pick the first adapter whose IPv4
 * gateway text equals the result. LocalIp runs the lookup on every read, and failures give empty
 * strings or null rather than exceptions.
 */
using TorroFen.Common;
using TorroFen.Utils;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TorroFen.Controllers
{
    public sealed class ComputerInfo
    {
        private static readonly Lazy<ComputerInfo> lazy =
           new Lazy<ComputerInfo>(() => new ComputerInfo());

        public static ComputerInfo Instance { get { return lazy.Value; } }

        /// <summary>
        /// If an exception occurs, both outputs become empty strings; if no adapter matches, the
        /// null-conditional reads leave them null instead.
        /// </summary>
        public static void GetActiveIpAndMac(out string mac, out string ipv4)
        {
            try
            {
                mac = "";
                ipv4 = "";
                NetworkAdapterInformation[] items = NetworkAdapter.GetNetworkAdapterInformation(true);
                // IP reads a static field, so the new instance only gives access to the shared
                // address; an empty or malformed address makes Parse throw, which lands in the
                // catch.
                var gateway = Snippets.GetGatewayForDestination(IPAddress.Parse(new ComputerInfo().IP));
                var defGate = items?.FirstOrDefault(x => x.IPv4Gateway == gateway.ToString());
                mac = defGate?.MACAddress;
                ipv4 = defGate?.IPv4Address;
            }
            catch
            {
                ipv4 = "";
                mac = "";
            }
        }
        public static NetworkAdapterInformation GetDefNetworkDetails()
        {
            NetworkAdapterInformation net;
            try
            {
                NetworkAdapterInformation[] items = NetworkAdapter.GetNetworkAdapterInformation(true);
                var gateway = Snippets.GetGatewayForDestination(IPAddress.Parse(new ComputerInfo().IP));
                // Null when no adapter gateway matches, the same as when an exception occurs.
                net = items?.FirstOrDefault(x => x.IPv4Gateway == gateway.ToString());
            }
            catch
            {
                net = null;
            }
            return net;
        }

        [JsonProperty]
        public string LocalIp
        {
            get
            {
                GetActiveIpAndMac(out var mac, out var ip);
                // Each read also overwrites Constants.DefaultLOC, with null when no adapter
                // matched.
                Constants.DefaultLOC = ip;
                return ip;
            }
        }


        #region 骆驼
        [JsonIgnore]
        public string IP
        {
            get
            {
                // The public-address call is not awaited, so ip takes whatever Global.Settings.Ip
                // holds once the call returns; if that is still empty, the next read tries again.
                if (string.IsNullOrEmpty(ip))
                {
                    NetHelper.GetPublicIPAddressAsync();
                    ip = Global.Settings.Ip;
                }
                return ip;
            }
        }
        #endregion

        /// <summary>
        /// Static, so every instance, including those created inside the lookups above, shares one
        /// cached ip.
        /// </summary>
        static string mac;
        static string cpuid;
        static string cpuname;
        static string diskid;
        static string ip;
        static string osname;
        static string osversion;
        static ulong osmaxprocessram;
        static string osarchitecture;
        static string osserialnumber;
        static string gpuname;
        static string uptime;
        static string[] localIpAddress;

    }
}
