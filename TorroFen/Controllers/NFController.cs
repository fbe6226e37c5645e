/*
 * Sets up an accelerated game session in two ways. The first installs a packet-filter driver
 * through a setup tool and starts a helper that connects back over a named pipe. That helper
 * receives a lowercased JSON configuration naming the processes to send through a local SOCKS5
 * endpoint. The second starts a TUN helper, waits for its adapter to appear, then routes a list of
 * CIDR ranges through that adapter. PipStart creates the pipe server before launching the helper,
 * because the helper gets the server id on its command line and the connect handler answers with
 * the settings. Pipe messages replace CurrentGameFlowInfo and raise the static flow event, and an
 * exiting TUN helper takes the whole family of helper processes down by name.
 */
using GameAccelerator;
using TorroFen.Common;
using TorroFen.JsonModel;
using TorroFen.Models;
using TorroFen.Service;
using TorroFen.Utils;
using Newtonsoft.Json;
using OSExtension.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace TorroFen.Controllers
{
    internal class NFController
    {
        /// <summary>
        /// Holds a node's connection settings as strings, port values included; no member of this
        /// class reads or writes it.
        /// </summary>
        public class SSRInfo
        {
            public string HostName { get; set; }
            public string Method { get; set; }
            public string Port { get; set; }
            public string Plugin_opts { get; set; }
            public string LineGame { get; set; }
            public string GePort { get; set; }
            public string Password { get; set; }
            public string GeMethod { get; set; }
        }

        /// <summary>
        /// Static, so one subscriber list serves every NFController; the message handler copies it
        /// to a local before the null check so the check and the call see the same delegate.
        /// </summary>
        protected static EventHandler<GameFlowEventArgs> _gameFlowEvent;

        private Process controller;

        private ShadowsocksR ssr;

        private Game game;

        private PipeServer Pipe;

        private NetworkInterface _tunNetworkInterface;

        /// <summary>
        /// Starts as an empty object so readers never get null before the first pipe message; each
        /// parsed message replaces it wholesale.
        /// </summary>
        internal GameFlowInfo CurrentGameFlowInfo { get; private set; } = new GameFlowInfo();

        /// <summary>
        /// Relative path handed to the helper as its log file, so it resolves against the helper's
        /// working directory, which GetProcess sets to the current directory.
        /// </summary>
        private string netfilter_redirector = ".\\log\\mxfilter.log";

        private string CurrentDriver;

        private Process _process;

        /// <summary>
        /// Filled by SetTunRoute; ClearRoute deletes exactly the rows in this list, so it must hold
        /// the rows that were created.
        /// </summary>
        private List<IPForwardRow> RouteTables = new List<IPForwardRow>();

        /// <summary>
        /// Only the name without extension is used, to find running copies by process name.
        /// </summary>
        private readonly string _exeFilePath = "BririRiaProxy.exe";

        internal NFController(ShadowsocksR node)
        {
            ssr = node;
        }

        private bool IcmpDelays { get; set; }

        private int ICMPDelay { get; set; }

        private bool ICMPOpen { get; set; }

        internal Process DnsInstance { get; private set; }

        internal Process Instance { get; private set; }

        internal string ProxyAddress { get; set; }

        /// <summary>
        /// Runs driversetup.exe with "setup" and a quoted absolute log path, after clearing out
        /// leftover setup processes when an old log exists. Returns true if the service query names
        /// mxnetfilter; otherwise it returns the outcome parsed from the tool's JSON output.
        /// Returns false if the tool is missing or anything throws.
        /// </summary>
        private bool SetupDriver()
        {
            bool setupstatus = false;
            Process Proc = null;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("setup");
            stringBuilder.Append(" ");
            stringBuilder.Append("\"");
            stringBuilder.Append(AppDomain.CurrentDomain.BaseDirectory + "\\log\\mxsetupwfp.log");
            stringBuilder.Append("\"");
            stringBuilder.Append(" ");
            string workpath = AppDomain.CurrentDomain.BaseDirectory + "\\wfp\\runtime\\Proxy";
            string exefile = workpath + "\\driversetup.exe";
            try
            {
                // The same log file that the argument above names, under the base directory.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\log\\mxsetupwfp.log"))
                {
                    try
                    {
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "\\log\\mxsetupwfp.log");
                        // Each stale process gets up to 10 kill attempts one second apart,
                        // stopping as soon as none with that name remain; a failed kill is ignored
                        // because the process may already be gone.
                        foreach (Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension("driversetup.exe")))
                        {
                            for (int index = 0; index < 10; index++)
                            {
                                try
                                {
                                    p.Kill();
                                }
                                catch { }
                                if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension("driversetup.exe")).Count() == 0)
                                    break;
                                Thread.Sleep(1000);
                            }
                        }
                    }
                    catch { }
                }
                if (!File.Exists(exefile))
                {
                    return false;
                }
                Proc = new Process();
                Proc.StartInfo.Verb = "runas";
                Proc.StartInfo.FileName = exefile;
                Proc.StartInfo.WorkingDirectory = workpath;
                Proc.StartInfo.UseShellExecute = false;
                Proc.StartInfo.RedirectStandardOutput = true;
                Proc.StartInfo.RedirectStandardError = true;
                Proc.StartInfo.Arguments = stringBuilder.ToString();
                Proc.StartInfo.CreateNoWindow = true;
                Proc.OutputDataReceived += new DataReceivedEventHandler(delegate (object o, DataReceivedEventArgs e)
                {
                    // Every non-empty line is parsed, also while the tool is still running.
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        try
                        {
                            var anonymousObject = new { code = 0, errormessage = "" };

                            // Greedy match from the first '{' to the last '}' on the line; for a
                            // line such as prefix text followed by {"code":0,"errormessage":""},
                            // the object is extracted and code 0 sets setupstatus to true.
                            string pattern = @"\{.*(?=\})\}";
                            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
                            var match = regex.Match(e.Data);
                            if (match.Success)
                            {
                                string jsonString = match.Value;

                                var resultjson = JsonConvert.DeserializeAnonymousType(jsonString, anonymousObject);
                                setupstatus = (resultjson.code == 0);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
                Proc.ErrorDataReceived += new DataReceivedEventHandler(delegate (object o, DataReceivedEventArgs e)
                {
                    Proc.Close();
                });
                Proc.Start();
                Proc.BeginOutputReadLine();
                // Waits at most 60 seconds and then goes on to the service check whether or not
                // the tool has finished.
                Proc.WaitForExit(60000);
                // The service configuration query takes precedence: if "sc qc" output mentions the
                // service name in any case, the driver counts as installed whatever code was
                // parsed.
                if (executeCmd("sc qc mxnetfilter").ToLower().IndexOf("mxnetfilter") != -1)
                {
                    return true;
                }
                return setupstatus;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs a command through "cmd /c", waits up to 60 seconds and returns stdout followed by
        /// stderr. If the process cannot start, it returns the exception text, so callers always
        /// get a string to search.
        /// </summary>
        private static string executeCmd(string cmd)
        {
            try
            {
                using Process p = new Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.Arguments = "/c " + cmd;
                p.Start();
                p.WaitForExit(60000);
                return p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// Builds a hidden process with stdin, stdout and stderr redirected and Exited events
        /// enabled, running in the current directory; callers fill in the file name and arguments.
        /// </summary>
        private static Process GetProcess()
        {
            Process process = new Process();
            process.StartInfo.WorkingDirectory = Directory.GetCurrentDirectory() ?? "";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.EnableRaisingEvents = true;
            return process;
        }

        /// <summary>
        /// The order is fixed: driver setup first, then a pipe server under a fresh GUID, started
        /// before the helper launches so the helper can connect using the id passed with -g. The
        /// connect handler then sends the configuration, and message events feed
        /// CurrentGameFlowInfo.
        /// </summary>
        internal void PipStart()
        {
            SetupDriver();
            string serverId = Guid.NewGuid().ToString();
            Pipe = new PipeServer(serverId);
            Pipe.ClientConnectedEvent += Pipe_ClientConnectedEventNew;
            Pipe.ClientDisconnectedEvent += Pipe_ClientDisconnectedEvent;
            Pipe.MessageReceivedEvent += Pipe_MessageReceivedEvent;
            Pipe.Start();
            Instance = GetProcess();
            Instance.StartInfo.FileName = "BririRiaHttp.exe";
            Instance.StartInfo.Arguments = string.Format("-g {0} -d {1} --log \"{2}\" --super_debug \"{3}\"", serverId, 0, netfilter_redirector, 0);
            Instance.StartInfo.Verb = "runas";
            Instance.StartInfo.RedirectStandardInput = true;
            Instance.StartInfo.RedirectStandardOutput = true;
            Instance.StartInfo.UseShellExecute = false;
            Instance.StartInfo.CreateNoWindow = true;
            Instance.ErrorDataReceived += Instance_ErrorDataReceived;
            Instance.Start();
            Instance.BeginErrorReadLine();
            // If the helper is running right after Start, its stdout is pumped on a background
            // task for as long as the stream stays open. Otherwise Start is called again and this
            // method blocks until that run exits.
            if (Instance != null && !Instance.HasExited)
            {
                Task.Run(delegate
                {
                    ReadOutput(Instance.StandardOutput);
                });
                return;
            }
            Instance.Start();
            Instance.WaitForExit();
        }

        /// <summary>
        /// Loops until ReadLine returns null, which happens once the helper closes its stdout, and
        /// hands each line to OnReadNewLine.
        /// </summary>
        protected void ReadOutput(TextReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                OnReadNewLine(line);
            }
        }

        /// <summary>
        /// Matches substrings in helper output. The driver-connection failure is checked first, so
        /// a line that also contains "started" counts only as a failure. That failure logs an error
        /// and shows a modal message box from the reader thread. Every other line except "started"
        /// is ignored.
        /// </summary>
        protected static void OnReadNewLine(string line)
        {
            if (line.Contains("failed to connect to driver"))
            {
                LogHelper.Erroracc("BririRia: network acceleration error");
                System.Windows.MessageBox.Show("驱动注册失败,尝试关闭杀毒再试或添加QQ:10000001");
                return;
            }
            if (line.Contains("started"))
            {
                LogHelper.Informacc("BririRia: network acceleration ok");
            }
        }

        private void Instance_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            Console.WriteLine(e.ToString());
        }

        private void Pipe_MessageReceivedEvent(object sender, MessageReceivedEventArgs e)
        {
            // Only messages that pass the JSON check are handled, and parse errors are swallowed,
            // which leaves the previous CurrentGameFlowInfo in place.
            if (SerializationHelper.IsJson(e.Message))
            {
                try
                {
                    List<string> modelList = e.Message.Split('\n').ToList();
                    modelList.RemoveAll(string.IsNullOrEmpty);
                    // Every non-blank line deserializes the whole message and raises the flow
                    // event once, so a message split into two non-empty lines raises two events
                    // with the same data.
                    foreach (string item in modelList)
                    {
                        if (!string.IsNullOrWhiteSpace(item))
                        {
                            CurrentGameFlowInfo = SerializationHelper.ScriptDeserialize<GameFlowInfo>(e.Message);
                            EventHandler<GameFlowEventArgs> flowEvent = _gameFlowEvent;
                            if (flowEvent != null)
                            {
                                flowEvent(this, new GameFlowEventArgs(CurrentGameFlowInfo));
                            }
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        private void Pipe_ClientDisconnectedEvent(object sender, ClientDisconnectedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the helper connects to the pipe. A missing or "Yes" Ipv6AuTo value is saved as
        /// "Yes" and turns Global.Settings.Ipv6 on; any other stored value leaves that setting
        /// alone.
        /// </summary>
        private void Pipe_ClientConnectedEventNew(object sender, ClientConnectedEventArgs e)
        {
            string value = GlobalCache.Config.Get("Ipv6AuTo");
            if (value == null)
            {
                GlobalCache.Config.Set("Ipv6AuTo", "Yes");
                GlobalCache.Config.Save();
                Global.Settings.Ipv6 = true;
            }
            else if (value == "Yes")
            {
                GlobalCache.Config.Set("Ipv6AuTo", "Yes");
                GlobalCache.Config.Save();
                Global.Settings.Ipv6 = true;
            }
            // Route entries are joined with no separator, so any delimiter has to be inside the
            // stored strings.
            string effectiveProcess = string.Join("", GlobalCache.CurrentRoute.ToArray());
            // An empty JiaSuPingTai turns the delay flag off and leaves ICMPOpen at its previous
            // value. A non-empty value enables ICMP with a delay of 10; otherwise the delay is 0.
            if (GlobalCache.CurrentGames.JiaSuPingTai == "")
            {
                IcmpDelays = false;
            }
            else
            {
                ICMPOpen = true;
                IcmpDelays = true;
            }
            if (IcmpDelays)
            {
                ICMPDelay = 10;
            }
            else
            {
                ICMPDelay = 0;
            }
            // The whole serialized string is lowercased, including property names, process names
            // and the host name, so the helper receives only lowercase keys and values.
            string str = JsonConvert.SerializeObject(new NetfilterPipParameter
            {
                Address = "127.0.0.1:21180",
                TcpPort = NetworkHelper.GetAvailablePort(8568),
                Status = PipStatus.Start,
                ProcessNames = effectiveProcess,
                Limit_ProcessNames = "",
                Limit_Speed = 0,
                ByPassDns = true,
                OpenICMP = ICMPOpen,
                Local_Dns_Resolver = false,
                DnsServer = "114.114.114.114",
                ICMP_Address = GlobalCache.CurrentSSR.HostName,
                Site_ProcessNames = "",
                Site_Address = "",
                OpenICMP_Delay = IcmpDelays,
                IcmpDelay = ICMPDelay,
                IcmpProxy = false,
                TcpDebug = false,
                Only_Proxy_Http = false,
                Bypass_ProcessNames = "BririRiaProxy.exe,BririRiaAcc.tuntap.exe,ss_privoxy.exe,BririRiaNewProxy.exe",
                DnsProxyList = "",
                DisabledIpv6Dns = Global.Settings.Ipv6
            }).ToLower();
            Pipe.SendMessage(Pipe.ServerId, str);
        }

        /// <summary>
        /// Makes up to 5 rounds, each killing every process with the proxy's name. It stops as soon
        /// as none remain and otherwise waits one second, returning quietly after the fifth round
        /// even if some survive.
        /// </summary>
        internal async Task StopExistingProcesses()
        {
            int i = 0;
            while (i < 5)
            {
                Process[] processesByName = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(this._exeFilePath));
                processesByName.ToList().ForEach(delegate (Process app)
                {
                    try
                    {
                        app.Kill();
                    }
                    catch
                    {
                    }
                });
                if (!Process.GetProcessesByName(Path.GetFileNameWithoutExtension(this._exeFilePath)).Any())
                {
                    break;
                }
                await Task.Delay(1000);
                i++;
            }
        }

        /// <summary>
        /// Attached as an Exited handler: when the watched process ends, every helper in this fixed
        /// list is killed by name so none is left running alone.
        /// </summary>
        internal static void ProcessExited(object sender, EventArgs e)
        {
            NetHelper.ProcessHelper.KillMultipleProcesses(new string[]
            {
                "switchsocks",
                "BririRiaHttp",
                "BririRiaProxy",
                "BririRiaAcc.Console",
                "BririRiaAcc.tuntap",
                "ss_privoxy",
                "BririRiaNewProxy"
            });
        }

        /// <summary>
        /// Deletes wintun.dll from the system directory first, then starts the TUN helper pointed
        /// at the local SOCKS5 endpoint and wires its exit to ProcessExited. It waits for the
        /// adapter and installs routes for the comma-separated CIDR list given in mode.
        /// </summary>
        public async Task StartAsync(string mode)
        {
            CheckDriver();
            ProxyAddress = "socks5://127.0.0.1:21180";
            StringBuilder argument = new StringBuilder("-device tun://BririRiaTun");
            argument.Append($" -proxy {ProxyAddress}");
            argument.Append(" -mtu 1300");
            Process procs = new Process();
            procs.StartInfo.FileName = $"{Environment.CurrentDirectory}\\BririRiaAcc.tuntap.exe";
            procs.StartInfo.CreateNoWindow = true;
            procs.StartInfo.UseShellExecute = false;
            procs.EnableRaisingEvents = true;
            procs.Exited += ProcessExited;
            procs.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            procs.StartInfo.Arguments = argument.ToString();
            procs.Start();
            // If the helper has already exited, it is started again and this call blocks until
            // that run ends.
            if (procs == null || procs.HasExited)
            {
                procs.Start();
                procs.WaitForExit();
            }
            int i = 0;
            // Polls up to 50 times at 300 ms, about 15 seconds in all. A throw from the lookup
            // means the adapter is not there yet; the first lookup that returns ends the wait.
            while (i < 50)
            {
                await Task.Delay(300);
                try
                {
                    _tunNetworkInterface = NetworkInterfaceUtils.Get((NetworkInterface ni) => ni.Name.StartsWith("BririRiaTun"));
                    break;
                }
                catch
                {
                }
                i++;
            }
            // Still null after the wait means no adapter appeared, and the session aborts before
            // any route is touched.
            if (_tunNetworkInterface == null)
            {
                throw new Exception("Create wintun adapter failed");
            }
            string tunName = _tunNetworkInterface.Name;
            string tunGateway = "10.0.236.1";
            await SetTunRoute(tunName, tunGateway, mode);
        }

        /// <summary>
        /// Splits mode on commas and turns each entry that parses as network/prefix into a route on
        /// the TUN interface via tunGateway; entries that fail to parse are skipped silently. For
        /// example, two valid CIDRs and one malformed entry yield two rows.
        /// </summary>
        async Task SetTunRoute(string tunName, string tunGateway, string mode)
        {
            // The routes of an earlier run are deleted before the list that names them is replaced.
            ClearRoute();
            RouteTables = new List<IPForwardRow>();
            List<string> cidrList = mode.Split(',').ToList();
            int interfaceIndex = RouteHelper.GetInterfaceIndex(tunName);
            for (int i = 0; i < cidrList.Count; i++)
            {
                if (RouteHelper.TryParseIPNetwork(cidrList[i], out string network, out byte cidr))
                {
                    RouteTables.Add(new IPForwardRow
                    {
                        _index = (uint)interfaceIndex,
                        _gateway = RouteHelper.IpToUint(IPAddress.Parse(tunGateway)),
                        _mask = cidr,
                        _dest = RouteHelper.IpToUint(IPAddress.Parse(network))
                    });
                }
            }
            // Deleting rows that match the new list before creating them removes leftovers from an
            // earlier run with the same targets, so a rerun does not stack duplicates.
            ClearRoute();
            RouteHelper.CreateIpForwardEntry(RouteTables);
            // The adapter's DNS is set only after the routes exist.
            NetHelper.SetDns(_tunNetworkInterface, "1.1.1.1", null);
        }

        private void ClearRoute()
        {
            RouteHelper.DeleteIpForwardEntry(RouteTables);
        }

        /// <summary>
        /// Only deletes wintun.dll from the system directory when it is present. Failures such as
        /// missing rights or a locked file are swallowed so startup continues.
        /// </summary>
        private void CheckDriver()
        {
            string winTunPath = Environment.SystemDirectory + "\\wintun.dll";
            try
            {
                if (File.Exists(winTunPath))
                {
                    File.Delete(winTunPath);
                }
            }
            catch
            {
            }
        }
    }
}
