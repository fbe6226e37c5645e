/*
 * Produces lowercase hexadecimal MD5 digests of byte arrays and files. Until it has found the
 * machine's FipsAlgorithmPolicy Enabled value other than 1, recording this in FPSStatus,
 * MyMD5StringEx reads that key; while the policy is on, it hashes with MyMD5String (HashMD5) and
 * leaves the policy as it is. Otherwise it hashes with the framework MD5. Any exception on that
 * path, including a missing key or no write access, also falls back to MyMD5String. MD5File reads a
 * whole file and passes it through MyMD5StringEx.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace TorroFen.Controllers;

/// <summary>
/// MD5计算帮助类
/// </summary>
public static class MD5Helper
{
    /// <summary>
    /// 是否开启FPS
    /// </summary>
    public static bool FPSStatus = false;

    /// <summary>
    /// Opens a subkey for writing, in the 64-bit view on 64-bit Windows so a 32-bit process is not
    /// redirected. It returns null on any error.
    /// </summary>
    public class RegistryKeyHelper
    {
        /// <summary>
        /// 打开注册表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="registry"></param>
        /// <returns></returns>
        public static RegistryKey OpenKey(string path, RegistryHive registry)
        {
            try
            {
                var view = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                using var root = RegistryKey.OpenBaseKey(registry, view);
                return root.OpenSubKey(path, true);
            }
            catch (Exception ex)
            {
                // A null key makes the next use of it in MyMD5StringEx throw, which sends the call
                // to the HashMD5 fallback.
                return null;
            }
        }
    }

    /// <summary>
    /// 计算字节的MD5值：解决运行在FIPS环境报错问题
    /// </summary>
    /// <param name="bytes">原始字节</param>
    /// <returns></returns>
    public static string MyMD5StringEx(byte[] bytes)
    {
        byte[] result;
        try
        {
            // FPSStatus becomes true only after the key is read and the policy found off, so a
            // failed attempt is tried again on the next call.
            if (!FPSStatus)
            {
                using var key =
                    RegistryKeyHelper.OpenKey(@"System\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy\",
                        RegistryHive.LocalMachine);
                var value = key.GetValue("Enabled").ToString();
                if (value == "1")
                {
                    return MyMD5String(bytes);
                }

                FPSStatus = true;
            }

            var md5 = MD5.Create();
            result = md5.ComputeHash(bytes);
            var sb = new StringBuilder();
            // "x2" gives two lowercase hex digits per byte, so 0x0A becomes "0a" and the 16-byte
            // digest becomes 32 characters.
            for (var i = 0; i < result.Length; i++)
                sb.Append(result[i].ToString("x2"));
            return sb.ToString();
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.TargetSite);
            return MyMD5String(bytes);
        }
    }


    /// <summary>
    /// 获取字符串MD5加密值
    /// </summary>
    /// <param name="bytes">字节</param>
    /// <returns></returns>
    public static string MyMD5String(byte[] bytes)
    {
        var md5 = new HashMD5();
        return md5.GetMd5String(bytes);
    }

    /// <summary>
    /// 获取文件的MD5校验值
    /// </summary>
    /// <param name="fileName">文件名称(绝对路径+名称)</param>
    /// <returns></returns>
    public static string MD5File(string fileName)
    {
        // A missing file gives an empty string instead of an exception.
        if (!System.IO.File.Exists(fileName))
            return string.Empty;
        var o = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        // The whole file is held in memory at once, so memory use grows with file size.
        var bytes = new byte[o.Length];
        o.Read(bytes, 0, bytes.Length);
        o.Close();
        return MyMD5StringEx(bytes);
    }
}
