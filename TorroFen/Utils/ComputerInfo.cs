/*
 * Declares a sealed holder class with machine-detail fields kept at class level. The private
 * constructor means only the class itself can create an instance, and the Lazy field builds one on
 * first use.
 */
using System;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TorroFen.Utils
{
    public sealed class ComputerInfo
    {
        private ComputerInfo() { }

        /// <summary>
        /// The Lazy constructor used here creates the value in a thread-safe way, so concurrent
        /// first reads share one instance.
        /// </summary>
        private static readonly Lazy<ComputerInfo> lazy =
           new Lazy<ComputerInfo>(() => new ComputerInfo());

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
