/*
 * Starts the gateway filter console helper with a fresh named-pipe server id, then polls for up to
 * about 10 seconds while pipe events move State to Started or Stopped. When the helper connects it
 * is Started and receives a lowercased JSON configuration with the redirector address, the address
 * reserved for the console and this machine's local IP. An "access" message from the helper
 * switches the console view to its connected display. Stop tears down the pipe and kills the helper
 * if it has not exited within 15 seconds.
 */
using TorroFen.Common;
using TorroFen.JsonModel;
using OSExtension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace TorroFen.Controllers
{
    public class NFSController
    {
        public delegate void ClientAccess();
        public static event ClientAccess ClientAccess_Event;

        public int Limit_Speed { get; set; }

        public string RedirectorAddress { get; set; }

        /// <summary>
        /// Static and shared across instances; both the constructor and Stop reset it to false.
        /// </summary>
        public static bool IsAccess { get; set; }

        public string FilterAddress { get; set; }

        protected virtual IEnumerable<string> StoppedKeywords { get; } = new List<string>();

        protected virtual IEnumerable<string> StartedKeywords { get; } = new List<string>();

        private const string NF_Filter = "BririRiaAcc.Console.exe";

        public Process Instance;

        public PipeServer Pipe;

        /// <summary>
        /// Set to Starting by PipStart, to Started by the pipe connect handler, to Stopped by the
        /// pipe disconnect handler, and polled by PipStart's wait loop.
        /// </summary>
        public State State;

        public NFSController()
        {
            NFSController.IsAccess = false;
        }

        /// <summary>
        /// Hooked to the helper's Exited event so that its exit also kills every related helper by
        /// name.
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

        public static Process GetProcess()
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
        /// Stores the redirector, filter address and limit for the connect handler, which reads
        /// them when the helper connects, so they must be set before the pipe starts.
        /// </summary>
        public bool PipStart(string remote_ip, string remote_port, string filter_address, int limit_speed = 0)
        {
            RedirectorAddress = remote_ip + ":" + remote_port;
            FilterAddress = filter_address;
            Limit_Speed = limit_speed;
            try
            {
                string serverId = Guid.NewGuid().ToString();
                Pipe = new PipeServer(serverId);
                Pipe.ClientConnectedEvent += Pipe_ClientConnectedEvent;
                Pipe.ClientDisconnectedEvent += Pipe_ClientDisconnectedEvent;
                Pipe.MessageReceivedEvent += Pipe_MessageReceivedEvent;
                Pipe.Start();
                Instance = GetProcess();
                Instance.StartInfo.FileName = NFSController.NF_Filter;
                Instance.StartInfo.Arguments = string.Format("-g {0} -d {1}",
                    serverId,
                    0
                );
                Instance.StartInfo.Verb = "runas";
                Instance.StartInfo.RedirectStandardInput = false;
                Instance.StartInfo.RedirectStandardOutput = true;
                Instance.StartInfo.UseShellExecute = false;
                Instance.StartInfo.CreateNoWindow = true;
                Instance.Exited += NFSController.ProcessExited;
                Instance.ErrorDataReceived += new DataReceivedEventHandler(delegate (object s, DataReceivedEventArgs e)
                {
                });
                State = State.Starting;
                Instance.Start();
                Instance.BeginOutputReadLine();
                Instance.BeginErrorReadLine();
                // 1000 checks at 10 ms give about 10 seconds; a disconnect before the helper
                // connects, no connection in that time, or an error makes the method return false.
                for (int i = 0; i < 1000; i++)
                {
                    Thread.Sleep(10);
                    if (this.State == State.Started)
                    {
                        return true;
                    }
                    if (this.State == State.Stopped)
                    {
                        Stop();
                        return false;
                    }
                }
                Stop();
            }
            catch { }
            return false;
        }

        protected virtual void OnReadNewLine(string line)
        {
        }

        /// <summary>
        /// Unsubscribes the handlers after stopping the pipe so that a later PipStart on the same
        /// object does not fire them twice. Any error during teardown is swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                Pipe.Stop();
                Pipe.ClientConnectedEvent -= Pipe_ClientConnectedEvent;
                Pipe.ClientDisconnectedEvent -= Pipe_ClientDisconnectedEvent;
                Pipe.MessageReceivedEvent -= Pipe_MessageReceivedEvent;
                RedirectorAddress = string.Empty;
                // Gives the helper up to 15 seconds to exit on its own before it is killed.
                Instance.WaitForExit(15000);
                if (Instance != null && !Instance.HasExited)
                {
                    Instance.Kill();
                }
                NFSController.IsAccess = false;
            }
            catch (Exception) { }
        }

        private void Pipe_ClientDisconnectedEvent(object sender, ClientDisconnectedEventArgs e)
        {
            State = State.Stopped;
        }

        private void Pipe_MessageReceivedEvent(object sender, MessageReceivedEventArgs e)
        {
            // Only the exact text "access" followed by a newline triggers the UI change. The
            // updates go through each control's dispatcher because pipe events arrive off the UI
            // thread.
            if (e.Message == "access\n")
            {
                Global.consoleView.loading.Dispatcher.BeginInvoke(new Action(delegate ()
                {
                    Global.consoleView.lodings.Text = " 主机接入成功！";
                    Global.consoleView.loading.Visibility = Visibility.Collapsed;
                }));
                Global.consoleView.succ.Dispatcher.BeginInvoke(new Action(delegate ()
                {
                    Global.consoleView.succ.Visibility = Visibility.Visible;
                }));
            }
        }

        private void Pipe_ClientConnectedEvent(object sender, ClientConnectedEventArgs e)
        {
            // Lowercased like the other configuration. The TCP port comes from
            // NetworkHelper.GetAvailablePort seeded with 18788, and Local_Address is this
            // machine's IP as reported by ComputerInfo.
            string str = JsonConvert.SerializeObject(new NetfilterPipParameter
            {
                Address = RedirectorAddress,
                TcpPort = NetworkHelper.GetAvailablePort(18788),
                Status = PipStatus.Start,
                Limit_Speed = Limit_Speed,
                Filter_Address = FilterAddress,
                Local_Address = ComputerInfo.Instance.LocalIp
            }).ToLower();
            Pipe.SendMessage(Pipe.ServerId, str);
            State = State.Started;
        }
    }
}
