using System.Diagnostics;

namespace TorroFen.Common.NetHelper
{
    public class ProcessHelper
    {
        /// <summary>
        /// Kills every running process with one of the given names; a process that is already
        /// gone or cannot be killed is passed over.
        /// </summary>
        public static void KillMultipleProcesses(string[] names)
        {
            foreach (var name in names)
            {
                foreach (var process in Process.GetProcessesByName(name))
                {
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
