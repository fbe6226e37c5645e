/*
 * Declares native Windows entry points for finding a loaded module, finding an exported function
 * and choosing the interface for a route. All are private, so only code inside Snippets can call
 * them: it uses them to find the gateway toward a destination and to tell a 64-bit OS, beside
 * running a program and measuring ping delays.
 */
using TorroFen.Common;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace TorroFen.Utils
{
    class Snippets
    {
        /// <summary>
        /// 获得一个模块的句柄
        /// </summary>
        /// <param name="modName">exe或者dll文件名</param>
        /// <returns>函数执行成功时会返回异性的模块句柄，失败时返回0</returns>
        [DllImport("kernel32.dll", EntryPoint = "GetModuleHandle", CharSet = CharSet.Auto, BestFitMapping = false)]
        private static extern nint GetModuleHandle(string modName);

        /// <summary>
        /// 获得一个函数的指针指针
        /// </summary>
        /// <param name="hModule">模块的句柄</param>
        /// <param name="methodName">函数名字，注意大小写要与导出的符号表一致</param>
        /// <returns>成功时返回函数的地址，失败时返回0</returns>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, BestFitMapping = false)]
        private static extern nint GetProcAddress(nint hModule, string methodName); 

        /// <summary>
        /// Gets the index of the interface the routing table would use to reach destAddr, an IPv4
        /// address packed into a uint. The index comes back through bestIfIndex, and the return
        /// value is a Win32 error code.
        /// </summary>
        [DllImport("iphlpapi.dll", EntryPoint = "GetBestInterface", CharSet = CharSet.Auto)] // ERROR_SUCCESS=0
        private static extern int GetBestInterface(uint destAddr, out uint bestIfIndex);

        private delegate bool IsWow64Process(nint hProcess, out bool wow64Process);

        /// <summary>
        /// The IPv4 gateway of the interface that the routing table would use to reach
        /// destination, or null when there is none.
        /// </summary>
        internal static IPAddress? GetGatewayForDestination(IPAddress destination)
        {
            if (GetBestInterface(BitConverter.ToUInt32(destination.GetAddressBytes(), 0), out uint index) != 0)
            {
                return null;
            }
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(x => x.Supports(NetworkInterfaceComponent.IPv4) && x.GetIPProperties().GetIPv4Properties().Index == index)
                .SelectMany(x => x.GetIPProperties().GatewayAddresses)
                .Select(x => x.Address)
                .FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork);
        }

        /// <summary>
        /// True for a 64-bit process, or for a 32-bit one that kernel32's IsWow64Process reports
        /// as running under WOW64.
        /// </summary>
        internal static bool Is64BitOS()
        {
            if (IntPtr.Size == 8)
            {
                return true;
            }
            nint proc = GetProcAddress(GetModuleHandle("kernel32.dll"), "IsWow64Process");
            return proc != 0
                && Marshal.GetDelegateForFunctionPointer<IsWow64Process>(proc)(Process.GetCurrentProcess().Handle, out bool wow64)
                && wow64;
        }

        /// <summary>
        /// Runs file hidden. With wait, it returns the program's standard output once it has
        /// ended; otherwise it returns an empty string at once.
        /// </summary>
        internal static string RunApp(string file, string arguments, bool wait)
        {
            using var process = Process.Start(new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = wait
            })!;
            if (!wait)
            {
                return string.Empty;
            }
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        /// <summary>
        /// Pings host count times, waiting timeout seconds for each reply and interval ms between
        /// pings. Item1 is the number of replies, Item2 their average delay in ms, or -1 when
        /// none came back.
        /// </summary>
        internal static (int, long) GetAveragePing(string host, int count, int timeout, long interval)
        {
            int replies = 0;
            long total = 0;
            using var ping = new Ping();
            for (int i = 0; i < count; i++)
            {
                try
                {
                    var reply = ping.Send(host, timeout * 1000);
                    if (reply.Status == IPStatus.Success)
                    {
                        replies++;
                        total += reply.RoundtripTime;
                    }
                }
                catch (PingException)
                {
                }
                if (interval > 0 && i < count - 1)
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(interval));
                }
            }
            return (replies, replies == 0 ? -1 : total / replies);
        }
    }
}
