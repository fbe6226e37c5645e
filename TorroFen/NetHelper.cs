/*
 * Network chores for the pages, views and controllers: the public address, image downloads, ping
 * delays, an adapter's DNS servers, and, through ProcessHelper, ending the helper processes.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using TorroFen.Common;
using TorroFen.Controllers;
using TorroFen.Utils;

namespace TorroFen
{
    internal static class NetHelper
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// The same helper as TorroFen.Common.NetHelper.ProcessHelper, reached through NetHelper.
        /// </summary>
        internal class ProcessHelper : Common.NetHelper.ProcessHelper
        {
        }

        /// <summary>
        /// Asks the address that the config key PublicIPUrl names for this machine's public
        /// address, as plain text, and stores it in Global.Settings.Ip. Without that key nothing
        /// is asked and the result is empty.
        /// </summary>
        internal static async Task<NetIP> GetPublicIPAddressAsync()
        {
            var result = new NetIP { IsJSONResult = false };
            var url = GlobalCache.Config.Get("PublicIPUrl");
            if (!string.IsNullOrEmpty(url))
            {
                result.Data = (await Client.GetStringAsync(url)).Trim();
                Global.Settings.Ip = result.IP;
            }
            return result;
        }

        /// <summary>
        /// Saves the image at url to file; a failed download is logged and leaves no file.
        /// </summary>
        internal static void DownloadImage(string url, string file)
        {
            try
            {
                File.WriteAllBytes(file, Client.GetByteArrayAsync(url).GetAwaiter().GetResult());
            }
            catch (Exception ex)
            {
                LogHelper.Error($"DownloadImage {url}: {ex.Message}");
            }
        }

        /// <summary>
        /// One ping's delay in ms; a host that does not answer within a second counts as 1000.
        /// </summary>
        internal static long Icmppings(string host)
        {
            var delay = Snippets.GetAveragePing(host, 1, 1, 0).Item2;
            return delay < 0 ? 1000 : delay;
        }

        /// <summary>
        /// Sets the adapter's DNS servers through netsh; a null secondary leaves only the primary.
        /// </summary>
        internal static void SetDns(NetworkInterface networkInterface, string primary, string? secondary)
        {
            Snippets.RunApp("netsh", $"interface ipv4 set dnsservers name=\"{networkInterface.Name}\" source=static address={primary} register=primary validate=no", true);
            if (secondary != null)
            {
                Snippets.RunApp("netsh", $"interface ipv4 add dnsservers name=\"{networkInterface.Name}\" address={secondary} index=2 validate=no", true);
            }
        }
    }
}
