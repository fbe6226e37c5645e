/*
 * Presents NetBase.Data as the IP address text. The getter only returns Data, so it does not parse
 * or check the value, and an unset Data gives an empty string.
 */
using System;
using Newtonsoft.Json;

#nullable disable warnings

namespace TorroFen.Controllers;

/// <summary>
/// 获取IP返回数据：不直接由JSON转换成类，解析后从类中获取IP地址
/// </summary>
public class NetIP : NetBase
{
    /// <summary>
    /// IPv4或IPv6地址
    /// </summary>
    public string IP
    {
        get
        {
            try
            {
                return Data;
            }
            catch (Exception e)
            {
            }

            return string.Empty;
        }
    }
}
