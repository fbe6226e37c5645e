/*
 * Runs the proxy service behind IAccService. Start builds a Shadowsocks Configuration holding the
 * single server from a WebHookConfig and a local port from NetworkHelper.GetAvailablePort(21180).
 * It then starts the one process-wide ShadowsocksController with the config's rules and header,
 * and saves Proxy=True in the client config. Stop and Dispose stop that controller and save
 * Proxy=False. ClosedProxy separately turns off the current user's Windows proxy settings in the
 * registry. WebHookConfig turns node details and rule text into a Server carrying a Pacbuilder.
 */
namespace TorroFen.Controllers
{
    using global::shadowsocks_cssharp;
    using Microsoft.Win32;
    using TorroFen.Common;
    using Shadowsocks.Controller;
    using Shadowsocks.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Threading;

    [SupportedOSPlatform("windows")]
    public class WebHook : IAccService, IDisposable
    {
        /// <summary>
        /// Lazy gives every WebHook instance the same controller, created on first access, so a
        /// second Start passes its config to that same controller.
        /// </summary>
        private static readonly Lazy<ShadowsocksController> __instance = new Lazy<ShadowsocksController>(() => new ShadowsocksController());

        public static ShadowsocksController shadowsocksController
        {
            get
            {
                return __instance.Value;
            }
        }

        #region PInvoke


        private static bool _settingsReturn;

        public static bool SettingsReturn
        {
            get => _settingsReturn; set
            {
                _settingsReturn = value;
            }
        }

        private static bool _refreshReturn;
        public const int INTERNET_OPTION_SETTINGS_CHANGED = 39;
        public const int INTERNET_OPTION_REFRESH = 37;

        [DllImport("wininet.dll", EntryPoint = "InternetSetOption")]
        public static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);
        #endregion
        public void Dispose()
        {
            Stop();
        }

        public Configuration? CurrentConfig { get; private set; }

        public WebHookConfig? CurrentWebHookConfig { get; private set; }

        public AccStartStatus Start(IAccConfig config)
        {
            try
            {
                // If config is not a WebHookConfig, the cast gives null and CurrentWebHookConfig
                // is set to null. The later dereference then throws, and the catch reports that as
                // IsStart = false.
                var webHookConfig = config as WebHookConfig;
                CurrentWebHookConfig = webHookConfig;
                // Only the one node is listed in configs, so configs.First() below always refers
                // to it.
                var cf = new Configuration
                {
                    global = false,
                    enabled = true,
                    configs = new List<Server>() { webHookConfig! },
                    localPort = NetworkHelper.GetAvailablePort(21180),
                    isVerboseLogging = false,
                };

                CurrentConfig = cf;

                shadowsocksController.Start(cf, webHookConfig!.Ruler, webHookConfig.MxHead);

                Console.WriteLine($"site local port->{cf.localPort} ip-> {NetworkAdapter.FormatIP(cf!.configs.First().server)}:{cf!.configs.First().server_port} current thread id ->{Thread.CurrentThread.ManagedThreadId}");
                // Proxy=True is written only after the controller starts without throwing, and it
                // is saved at once.
                GlobalCache.Config.Set("Proxy", "True");
                GlobalCache.Config.Save();
            }
            catch (Exception)
            {
                // An exception from starting the controller or saving becomes a failed status and
                // is dropped. CurrentConfig may already hold the new config at that point.
                return new AccStartStatus
                {
                    IsStart = false,
                };

            }

            return new AccStartStatus
            {
                IsStart = true,
            };
        }

        /// <summary>
        /// Works independently of the controller for the current user: it deletes AutoConfigURL if
        /// present, sets ProxyEnable to 0 and clears ProxyServer. If the key is missing, the
        /// null-forgiven registry is null and the first call throws. That error, like any other, is
        /// only printed.
        /// </summary>
        public static void ClosedProxy()
        {
            try
            {
                using (RegistryKey registry = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings", true)!)
                {
                    Console.WriteLine("关闭系统代理设置...");
                    registry.DeleteValue("AutoConfigURL", false);
                    registry.SetValue("ProxyEnable", 0, RegistryValueKind.DWord);
                    registry.SetValue("ProxyServer", "", RegistryValueKind.String);
                    registry.Flush();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("出现错误：" + ex.Message);
            }
        }

        public bool Stop()
        {
            // Stop always returns true and saves Proxy=False even if Start never ran; it throws if
            // GlobalCache.Config was never assigned.
            shadowsocksController?.Stop();
            GlobalCache.Config.Set("Proxy", "False");
            GlobalCache.Config.Save();
            return true;
        }
    }

    [SupportedOSPlatform("windows")]
    public class WebHookConfig : Server, IAccConfig
    {
        public Pacbuilder? Ruler { get; set; } = new();
        public string MxHead { get; set; } = "";
        public WebHookConfig(string _server, int _port, string _method, string _password, string ruler = "", string head = "", string pluginName = "", string pluginOption = "")
        {
            // The head argument is replaced in both branches. For aes-256-cfb it becomes the
            // decrypted CurrentGames.Header, so CurrentGames must be set; decryption gives empty
            // text on failure. For any other method it is empty.
            if (_method == "aes-256-cfb")
            {
                head = EncryptsHelper.Decrypt(GlobalCache.CurrentGames.Header);
            }
            else
            {
                head = "";
            }
            server = _server;
            server_port = _port;
            method = _method;
            password = _password;
            if (!string.IsNullOrWhiteSpace(ruler))
            {
                // The rule text is split on the two characters backslash and n, not on a newline,
                // and the two characters backslash and r are removed. For example, a.com\n@@@b
                // yields the rules a.com and @@@b, with b as an exclusion.
                var rulers = ruler.Split("\\n").ToList();

                rulers = rulers.Select(x => x.Replace("\\r", "")).ToList();
                var exclusions = rulers?.FindAll(x => x.StartsWith("@@@"))?.Select(x => x.Replace("@@@", ""))?.ToList();
                exclusions?.ForEach(r =>
                {
                    // Each rule for which NetworkAdapter.ContainsEx reports the exclusion,
                    // ignoring case, is removed from the list.
                    rulers!.RemoveAll(x => NetworkAdapter.ContainsEx(x, r, StringComparison.OrdinalIgnoreCase));
                });

                // SetRuler receives the filtered list. If the ruler text is blank, Ruler keeps the
                // Pacbuilder from its initializer.
                Ruler?.SetRuler(rulers!);
            }
            // MxHead stays empty unless the chosen head has non-whitespace text.
            if (!string.IsNullOrWhiteSpace(head))
            {
                MxHead = head;
            }
            plugin = pluginName;
            plugin_opts = pluginOption;
        }
    }
}
