/*
 * Builds the configuration folder under the machine-wide application data directory, named after
 * the company and product in the executable's version info.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace TorroFen.Controllers
{
    class ConfigHelper
    {
        static Assembly? CurrentAssembly { get; set; }

        /// <summary>
        /// With CompanyName A and ProductName B the result is the common data folder plus A\B, and
        /// an empty name is skipped. The path is only computed, not created.
        /// </summary>
        internal static string GetConfigPath()
        {
            string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);//公共应用程序中的路径
            var attributes = File.GetAttributes(commonApplicationData);
            if (attributes.HasFlag(FileAttributes.Directory))
            {
                // The entry assembly supplies the version info whenever CurrentAssembly is null.
                FileVersionInfo ver = FileVersionInfo.GetVersionInfo((CurrentAssembly ?? Assembly.GetEntryAssembly()).Location);
                if (!string.IsNullOrEmpty(ver.CompanyName))
                {
                    commonApplicationData = Path.Combine(commonApplicationData, ver.CompanyName);
                }
                if (!string.IsNullOrEmpty(ver.ProductName))
                {
                    commonApplicationData = Path.Combine(commonApplicationData, ver.ProductName);
                }
                return commonApplicationData;
            }

            // Reached only when the common data path exists but is not a directory; a missing path
            // makes GetAttributes throw instead.
            return string.Empty;
        }
    }
}
