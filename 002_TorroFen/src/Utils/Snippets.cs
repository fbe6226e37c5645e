/*
 * Declares native Windows entry points for finding a loaded module, finding an exported function
 * and choosing the interface for a route. All are private, so only code inside Snippets can call
 * them.
 */
using TorroFen.Common;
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

    }
}
