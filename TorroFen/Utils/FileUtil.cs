/*
 * Gathers fixed install folders, embedded resource name prefixes and run-time folders, and copies
 * an embedded resource to disk. The const paths sit under Program Files and the Windows system
 * folders. The Resource_Path prefixes name manifest resources inside this assembly, and the static
 * folders come from the working directory. ExtractResFile takes a full resource name and a
 * destination path, and writes the file once; a failed copy is logged and leaves no file.
 */
using System.IO;
using System.Reflection;
using TorroFen.Common;

namespace TorroFen.Utils
{
    class FileUtil
    {
        /// <summary>
        /// Install roots and their subfolders; each path ends with a separator, so a file name can
        /// be appended directly.
        /// </summary>
        internal const string Default_Path = @"C:\Program Files\BririRia\";
        internal const string Default_Path32 = @"C:\Program Files\Evlania7\";
        /// <summary>
        /// As verbatim strings, this and accelerator_Paths keep each doubled backslash literally,
        /// so their text has two backslashes per separator and will not compare equal to the
        /// single-backslash forms.
        /// </summary>
        internal const string Default_Paths = @"C:\\Program Files\\BririRia\\";
        internal const string Default_Pathnp = @"C:\Program Files (x86)\WinPcap\";
        internal const string Default_PathPacket = @"C:\Windows\System32\";
        internal const string Default_PathVC = @"C:\Windows\SysWOW64\";
        internal const string Default_Pathnpf = @"C:\Windows\System32\drivers\";
        internal const string accelerator_Path32 = @"C:\Program Files\Evlania7\accelerator\";
        internal const string accelerator_Path = @"C:\Program Files\BririRia\accelerator\";
        internal const string accelerator_Paths = @"C:\\Program Files\\BririRia\\accelerator\\"; 
        internal const string accelerator_Path2 = @"C:\Program Files\BririRia\accelerator\bin\";
        internal const string accelerator_Path2s = @"C:\Program Files\BririRia\accelerator\bin\TorroFen\";
        internal const string accelerator_Path3 = @"C:\Program Files\BririRia\accelerator\tun\";
        internal const string accelerator_Path10 = @"C:\Program Files\BririRia\accelerator\tuntap\tap\";
        internal const string accelerator_Path12 = @"C:\Program Files\BririRia\accelerator\tuntap\tap\win7\";
        internal const string accelerator_Path11 = @"C:\Program Files\BririRia\accelerator\tuntap\tap64\";
        internal const string accelerator_Path13 = @"C:\Program Files\BririRia\accelerator\tuntap\tap64\win7\";
        internal const string accelerator_Path9 = @"C:\Program Files\BririRia\accelerator\wfp\";
        internal const string accelerator_Path32in = @"C:\Program Files\Evlania7\accelerator\wfp\";
        internal const string accelerator_Path0 = @"C:\Program Files\BririRia\accelerator\wfp\x64\";
        internal const string accelerator_Path6 = @"C:\Program Files\Evlania7\accelerator\wfp\x32\";
        internal const string Config_Pathbin = @"C:\Program Files\BririRia\accelerator\bin\";
        internal const string Config_Pathwfp = @"C:\Program Files\BririRia\accelerator\wfp\";
        internal const string Config_Pathwfp64 = @"C:\Program Files\BririRia\accelerator\wfp\x64\";
        internal const string Config_Pathwfp32 = @"C:\Program Files\Evlania7\accelerator\wfp\x32\";
        internal const string Config_Pathtuntap = @"C:\Program Files\BririRia\accelerator\tuntap\";
        internal const string Config_Pathtap = @"C:\Program Files\BririRia\accelerator\tuntap\tap\";
        internal const string Config_Pathtap64 = @"C:\Program Files\BririRia\accelerator\tuntap\tap64\";
        internal const string Config_Pathtap7 = @"C:\Program Files\BririRia\accelerator\tuntap\tap\win7\";
        internal const string Config_Pathtap647 = @"C:\Program Files\BririRia\accelerator\tuntap\tap64\win7\";
        internal const string Config_Pathtun = @"C:\Program Files\BririRia\accelerator\tun\";
        internal const string CTorroFen = @"C:\Program Files\BririRia\accelerator\bin\TorroFen\";
        internal const string Config_Pathtun2 = @"C:\Program Files\BririRia\accelerator\tun\tapdriver\";
        internal const string Config_Pathtun3 = @"C:\Program Files\BririRia\accelerator\tun\tapdriver\win7\";
        /// <summary>
        /// Manifest resource prefixes. With default naming, the compiler joins the root namespace
        /// and the folder path with dots, so tun\tapdriver\win7\x.sys becomes
        /// TorroFen.tun.tapdriver.win7.x.sys, which is Resource_Path3 plus the file name.
        /// </summary>
        internal const string Resource_Path = @"TorroFen.bin.";
        internal const string Resource_Path2 = @"TorroFen.tun.";
        internal const string Resource_Path0 = @"TorroFen.wfp.";
        internal const string Resource_Path5 = @"TorroFen.pcap.";
        internal const string Resource_Path7 = @"TorroFen.tuntap.tap.";
        internal const string Resource_Path9 = @"TorroFen.tuntap.tap.win7.";
        internal const string Resource_Path8 = @"TorroFen.tuntap.tap64.";
        internal const string Resource_Path10 = @"TorroFen.tuntap.tap64.win7.";
        internal const string Resource_Path6 = @"TorroFen.inzcy.";
        internal const string Resource_Path3 = @"TorroFen.tun.tapdriver.win7.";
        internal const string Resource_Path4 = @"TorroFen.tun.tapdriver.";
        /// <summary>
        /// Static initializers run once, on first use of FileUtil, so these folders capture
        /// Environment.CurrentDirectory at that moment; a later change of working directory does
        /// not move them.
        /// </summary>
        internal static string log = System.Environment.CurrentDirectory + "\\log\\";
        internal static string gwdirver = System.Environment.CurrentDirectory + "\\gwdirver\\";
        internal static string bin64 = System.Environment.CurrentDirectory + "\\gwdirver\\x64\\";
        internal static string bin86 = System.Environment.CurrentDirectory + "\\gwdirver\\\\x86\\";
        internal static string amd64 = System.Environment.CurrentDirectory + "\\wfp\\runtime\\Driver\\win10\\amd64\\";
        internal static string i386 = System.Environment.CurrentDirectory + "\\wfp\\runtime\\Driver\\win10\\i386\\";
        internal static string xpamd64 = System.Environment.CurrentDirectory + "\\wfp\\runtime\\Driver\\win7\\amd64\\";
        internal static string xpi386 = System.Environment.CurrentDirectory + "\\wfp\\runtime\\Driver\\win7\\i386\\";
        internal static string proxy = System.Environment.CurrentDirectory + "\\wfp\\runtime\\Proxy\\";
        /// <summary>
        /// Full path of the running executable, while CurrentDirectory_Path is the application base
        /// folder, which need not equal the working directory used above.
        /// </summary>
        internal static string Current_Path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
        internal static string CurrentDirectory_Path = AppDomain.CurrentDomain.BaseDirectory;
        internal static string MyDocuments_Path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Copies the embedded resource resFileName into outputFile unless outputFile already
        /// exists; a failure is written to the log, so callers learn of success only by checking
        /// for the file.
        /// </summary>
        internal static void ExtractResFile(string resFileName, string outputFile)
        {
            // An existing file, even an older one, is never replaced.
            if (File.Exists(outputFile)) { return; }
            BufferedStream inStream = null;
            FileStream outStream = null;
            try
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                // An unknown resource name yields no stream from the lookup, and that failure,
                // like any other below, ends in the catch.
                inStream = new BufferedStream(asm.GetManifestResourceStream(resFileName));
                if (inStream == null) { throw new FileNotFoundException("无法找到指定的嵌入式资源。", resFileName); }
                // FileMode.Create creates or truncates the file; the target folder must already
                // exist, or the open fails and nothing is written.
                outStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write);

                // Copies in 1024-byte chunks until Read returns 0 at end of stream: a 2500-byte
                // resource is written as 1024, 1024 and 452 bytes.
                byte[] buffer = new byte[1024];
                int length;
                while ((length = inStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    outStream.Write(buffer, 0, length);
                }
                outStream.Flush();
            }
            catch (Exception ex)
            {
                // A partly written file is removed, so that a later call writes it again.
                if (outStream != null) { outStream.Close(); File.Delete(outputFile); }
                LogHelper.Error($"ExtractResFile {resFileName}: {ex.Message}");
                return;
            }
            finally
            {
                // Runs on every path and closes both streams.
                outStream?.Close();
                inStream?.Close();
            }
        }
    }
}
