/*
 * Sets up console-game acceleration: Pcap finds the gateway toward the current line's host and
 * hands it to a new NFSrFilter, which installs the driver and starts the pipe helper.
 */
using TorroFen.Common;
using TorroFen.Utils;
using TorroFen.Models;
using System.Net;

namespace TorroFen.Controllers
{
    internal class ZCYController
    {
        System.Diagnostics.Process controller;
        private TUNConfig _tunConfig;
        private IPAddress _serverRemoteAddress;
        public static IPAddress DefaultGateway;

        public ZCYController()
        {

        }

        internal void Pcap()
        {
            try
            {

                // Uses the first IPv4 address the host name resolves to; any failure, including no
                // address, leaves the gateway null.
                Constants.DefaultGateway = Snippets.GetGatewayForDestination(Dns.GetHostAddresses(GlobalCache.CurrentSSR.HostName, System.Net.Sockets.AddressFamily.InterNetwork)[0]);
            }
            catch
            {
                Constants.DefaultGateway = null;
            }
            string error = string.Empty;

            var vs = new NFSrFilter();
            // A null gateway makes Start throw after the driver setup, and that exception leaves
            // Pcap.
            vs.Start(out error, Constants.DefaultGateway?.ToString(), true, 0);
        }

        internal static void PcapSk5()
        {
        }
    }
}
