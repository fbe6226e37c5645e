using TorroFen.Common;
using TorroFen.Utils;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace TorroFen.Controllers
{
    public class NFSrFilter
    {
        /// <summary>
        /// Makes sure the log folder under the base directory exists before anything writes to it.
        /// </summary>
        public NFSrFilter()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory + @"\log\";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// Unlike the controller's version, this waits with no timeout and lets exceptions escape
        /// to the caller.
        /// </summary>
        private static string executeCmd(string cmd)
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.Arguments = "/c " + cmd;
            p.Start();
            p.WaitForExit();
            return p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        }

        /// <summary>
        /// The service counts as running when the lowercased "sc query" output contains "running"
        /// anywhere.
        /// </summary>
        private static bool CheckServiceRun()
        {
            string text = NFSrFilter.executeCmd("sc query nfsrvfilter").ToLower();
            return text.IndexOf("running") != -1;
        }

        public static void StopService()
        {
            NFSrFilter.executeCmd("sc stop nfsrvfilter");
        }

        public static void StartService()
        {
            NFSrFilter.executeCmd("sc start nfsrvfilter");
        }

        /// <summary>
        /// Kills stale setup-tool processes (up to 10 tries each, one second apart), then runs the
        /// tool from the base directory with the given arguments. It reads stdout to the end before
        /// waiting up to 5 seconds. Returns false when the tool is missing from the base directory
        /// or anything throws.
        /// </summary>
        private static bool RunDriverSetup(string arguments)
        {
            bool result;
            try
            {
                string exefile = AppDomain.CurrentDomain.BaseDirectory + NFSrFilter.driverSetup;
                // Stale copies are killed only when the tool is in the base directory, where it is
                // launched from below.
                if (File.Exists(exefile))
                {

                    try
                    {
                        foreach (Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(NFSrFilter.driverSetup)))
                        {
                            for (int index = 0; index < 10; index++)
                            {
                                try
                                {
                                    p.Kill();
                                }
                                catch { }
                                if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(NFSrFilter.driverSetup)).Count() == 0)
                                    break;
                                Thread.Sleep(1000);
                            }
                        }
                    }
                    catch { }
                }
                if (!File.Exists(exefile))
                {
                    result = false;
                }
                else
                {
                    bool setupstatus = false;
                    Process Proc = new Process
                    {
                        StartInfo =
                        {
                            Verb=@"runas",
                            FileName = exefile,
                            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                            UseShellExecute = false,
                            RedirectStandardOutput = true,
                            RedirectStandardError = true,
                            Arguments = arguments,
                            CreateNoWindow = true
                        }
                    };
                    Proc.Start();
                    string str = Proc.StandardOutput.ReadToEnd();
                    if (str.IndexOf("0") > -1 || str.IndexOf("1056") > -1)
                    {
                        setupstatus = true;
                    }
                    else
                    {
                        setupstatus = false;
                    }
                    Proc.WaitForExit(5000);
                    result = setupstatus;
                }
            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;
        }

        public static bool InstallDriver()
        {
            // Passes "-r" followed by the driver name to the setup tool.
            return NFSrFilter.RunDriverSetup("-r " + NFSrFilter.NF_DriverName);
        }

        public static bool UnInstallDriver()
        {
            // Passes "-u" followed by the driver name to the setup tool.
            return NFSrFilter.RunDriverSetup("-u " + NFSrFilter.NF_DriverName);
        }

        /// <summary>
        /// Compares the two MD5 strings ordinally; a missing file hashes to an empty string, so it
        /// never matches an existing one.
        /// </summary>
        private static bool isValidFileContent(string filePath1, string filePath2)
        {
            string hash1 = MD5Helper.MD5File(filePath1);
            string hash2 = MD5Helper.MD5File(filePath2);
            return hash1.Equals(hash2);
        }

        public static bool Init()
        {
            try
            {

                // The bundled driver is taken from the x64 or x86 subfolder to match the OS.
                string text = Snippets.Is64BitOS() ? "x64" : "x86";
                string filePath = Directory.GetCurrentDirectory() + @"\" + NFSrFilter.driverDir + @"\" + text + @"\gwfilter.sys";
                // Sysnative is the alias through which a 32-bit process reaches the real System32
                // under WOW64 file redirection; other processes use System32 itself.
                string filePath2 = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + (Snippets.Is64BitOS() && !Environment.Is64BitProcess ? @"\Sysnative" : @"\System32") + @"\drivers\" + NFSrFilter.NF_DriverName + ".sys";
                if (NFSrFilter.isValidFileContent(filePath2, filePath) && NFSrFilter.CheckServiceRun())
                {
                    return true;
                }
                if (NFSrFilter.CheckServiceRun())
                {
                    NFSrFilter.StopService();
                    NFSrFilter.UnInstallDriver();
                }
                if (File.Exists(filePath2))
                {
                    // Clears attributes such as read-only so the overwrite below can succeed.
                    File.SetAttributes(filePath2, FileAttributes.Normal);
                }
                File.Copy(filePath, filePath2, true);
            }
            catch (Exception ex)
            {
            }
            // Runs even after a caught error, so a failed copy still leads to an install attempt
            // with whatever file is in place.
            return NFSrFilter.InstallDriver();
        }


        /// <summary>
        /// Throws when gateway is null. Otherwise it reuses the address stored in last_console_info
        /// or probes for a new one, then starts the pipe helper toward remote_ip:remote_port with
        /// that address.
        /// </summary>
        public bool Start(out string filteraddress, string gateway, string remote_ip, string remote_port, int limit = 0)
        {
            if (gateway == null)
            {
                throw new Exception("DefaultGateway为Null默认网关获取失败");
            }
            filteraddress = "";
            bool result;
            if (gateway == null)
            {
                result = false;
            }
            else
            {
                try
                {
                    if (File.Exists("last_console_info"))
                    {
                        string text = File.ReadAllText("last_console_info");
                        string[] array = text.Split(',');
                        // The file must hold exactly two comma-separated parts, of which only the
                        // first, the address, is used. For example, a file created 20 hours ago is
                        // reused, while one created 30 hours ago is deleted and a new address is
                        // probed.
                        if (array.Length == 2)
                        {
                            FileInfo fileInfo = new FileInfo("last_console_info");
                            if ((DateTime.Now - fileInfo.CreationTime).TotalDays < 1.0)
                            {
                                filteraddress = array[0];
                            }
                            else
                            {
                                File.Delete("last_console_info");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                // Constants.DefaultIP is updated only when an address is probed, not when one is
                // reused from the file.
                if (string.IsNullOrEmpty(filteraddress))
                {

                    filteraddress = this.GetAvailableIP(gateway.ToString(), remote_ip, int.Parse(remote_port));
                    Constants.DefaultIP = filteraddress;
                    Constants.DefaultMask = "255.255.255.0或24(网络前缀长度)";
                }
                result = this.nfsController.PipStart(remote_ip, remote_port, filteraddress, limit);
            }
            return result;
        }

        /// <summary>
        /// Init failure throws inside the try and is swallowed, which skips the service restart but
        /// still goes on to Start with the fixed local endpoint.
        /// </summary>
        public bool Start(out string filteraddress, string gateway, bool isTcpNoDelay, int limit = 0)
        {
            filteraddress = "";
            try
            {
                if (!NFSrFilter.Init())
                {
                    throw new Exception("gateway dirver failed");
                }
                NFSrFilter.StopService();
                NFSrFilter.StartService();
            }
            catch (Exception ex)
            {
            }
            return this.Start(out filteraddress, gateway, "127.0.0.1", "21180", limit);
        }

        public static string GetLocalIP(string remoteip, int remoteport)
        {
            Match match = Regex.Match(Snippets.RunApp("route", "print", true), "0.0.0.0\\s+0.0.0.0\\s+(\\d+.\\d+.\\d+.\\d+)\\s+(\\d+.\\d+.\\d+.\\d+)");
            string result;
            if (match.Success)
            {
                result = match.Groups[2].Value;
            }
            else
            {
                // Fallback: connect a TCP client to the remote endpoint and read the local address
                // the OS chose for it; returns null if the connection fails.
                try
                {
                    using TcpClient tcpClient = new TcpClient();
                    tcpClient.Connect(remoteip, remoteport);
                    string localip = ((IPEndPoint)tcpClient.Client.LocalEndPoint).Address.ToString();
                    tcpClient.Close();
                    result = localip;
                }
                catch (Exception ex)
                {
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Tries host numbers 253 down to 244 on the gateway's first three octets, skipping the
        /// local IP's last octet, and returns the first whose ping result is negative. For example,
        /// with a local address ending in 253, that number is skipped and 252 is tried next. If
        /// every candidate answers, the last value tried, 244, is returned.
        /// </summary>
        private string GetAvailableIP(string gatewayip, string remoteip, int remoteport)
        {
            string localIP = GetLocalIP(remoteip, remoteport);
            string[] array = gatewayip.Split(new char[] { '.' });
            int num = 254;
            for (int i = 10; i > 0; i--)
            {
                num--;
                if (num.ToString() != localIP?.Split('.')[3])
                {
                    if (Snippets.GetAveragePing($"{array[0]}.{array[1]}.{array[2]}.{num}", 1, 2, 0L).Item2 < 0L)
                    {
                        return $"{array[0]}.{array[1]}.{array[2]}.{num}";
                    }
                }
            }
            return $"{array[0]}.{array[1]}.{array[2]}.{num}";
        }

        /// <summary>
        /// Relative file name of the setup tool, joined to the base directory when it is launched.
        /// </summary>
        private static string driverSetup = "gwds.exe";

        private static string driverDir = "gwdirver";

        private static string NF_DriverName = "nfsrvfilter";

        /// <summary>
        /// One NFSController per filter; Start hands it the chosen address and the remote endpoint.
        /// </summary>
        public NFSController nfsController = new NFSController();
    }
}
