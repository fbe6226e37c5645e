/*
 * Settings for the traffic-redirecting helper, read and written by Newtonsoft.Json under the
 * snake_case name in each JsonProperty attribute. The helper sees those names, not the C# property
 * names. Lists such as process names, addresses and ports are single strings rather than
 * collections, so any splitting into items happens outside this class. Only Local_Dns_Resolver has
 * an initial value; every other member starts as false, zero or null. When a key is missing from
 * incoming JSON, its member keeps that starting value.
 */
using Newtonsoft.Json;

// ReSharper disable InconsistentNaming

namespace TorroFen.Controllers;

/// <summary>
/// The JSON keys must stay exactly as written, including filte_address and bypss_processnames.
/// Renaming a C# property leaves the JSON unchanged, but editing a key changes what the helper
/// receives.
/// </summary>
public class NetfilterPipParameter
{
    /// <summary>
    /// 允许本地DNS解析，开启这个会导致国外域名无法解析
    /// </summary>
    [JsonProperty(PropertyName = "local_dns_resolver")]
    public bool Local_Dns_Resolver { get; set; } = true;

    /// <summary>
    /// 局部加速端口
    /// </summary>
    [JsonProperty(PropertyName = "site_tcpport")]
    public int SiteTcpPort { get; set; }

    /// <summary>
    /// 局部加速进程名称
    /// </summary>
    [JsonProperty(PropertyName = "site_processnames")]
    public string Site_ProcessNames { get; set; }

    /// <summary>
    /// 包含的进程
    /// </summary>
    [JsonProperty(PropertyName = "processnames")]
    public string ProcessNames { get; set; }

    /// <summary>
    /// 局部加速目标地址
    /// </summary>
    [JsonProperty(PropertyName = "site_address")]
    public string Site_Address { get; set; }

    /// <summary>
    /// 自定义DNS服务器(为空时默认)
    /// </summary>
    [JsonProperty(PropertyName = "dns")]
    public string Dns { get; set; }

    /// <summary>
    /// 目标地址
    /// </summary>
    [JsonProperty(PropertyName = "address")]
    public string Address { get; set; }

    /// <summary>
    /// 目标端口
    /// </summary>
    [JsonProperty(PropertyName = "tcpport")]
    public int TcpPort { get; set; }

    /// <summary>
    /// 加速器状态（事实上，这里的状态仅仅包含start与stop）
    /// </summary>
    [JsonProperty(PropertyName = "status")]
    public PipStatus Status { get; set; }

    /// <summary>
    /// DNS服务器地址
    /// </summary>
    [JsonProperty(PropertyName = "dns_server")]
    public string DnsServer { get; set; }

    /// <summary>
    /// 限速进程（多个应以分割符分开）
    /// </summary>
    [JsonProperty(PropertyName = "limit_processnames")]
    public string Limit_ProcessNames { get; set; }

    /// <summary>
    /// 限制进程带宽（值为0时不限制带宽）
    /// </summary>
    [JsonProperty(PropertyName = "limit_speed")]
    public int Limit_Speed { get; set; }

    /// <summary>
    /// 默认网关（为空时自动识别）
    /// </summary>
    [JsonProperty(PropertyName = "default_gateway")]
    public string Default_Gateway { get; set; }

    /// <summary>
    /// 放行DNS（开启DNS管理时放行[Pip.exe始终会过滤UDP:TLS.DnsPort的DNS数据流量]，没开DNS管理放行无效）
    /// </summary>
    [JsonProperty(PropertyName = "bypass_dns")]
    public bool ByPassDns { get; set; }

    /// <summary>
    /// 开启ICMP（ping）接管
    /// </summary>
    [JsonProperty(PropertyName = "open_icmp")]
    public bool OpenICMP { get; set; }

    /// <summary>
    /// 数据流入口点
    /// </summary>
    [JsonProperty(PropertyName = "ingress_address")]
    public string Ingress_Address { get; set; }

    /// <summary>
    /// ICMP目标地址
    /// </summary>
    [JsonProperty(PropertyName = "icmp_address")]
    public string ICMP_Address { get; set; }

    /// <summary>
    /// 过滤分流目标地址
    /// </summary>
    [JsonProperty(PropertyName = "filte_address")]
    public string Filter_Address { get; set; }

    /// <summary>
    /// 本地地址
    /// </summary>
    [JsonProperty(PropertyName = "local_address")]
    public string Local_Address { get; set; }

    /// <summary>
    /// 启用IPv6
    /// </summary>
    [JsonProperty(PropertyName = "enable_ipv6")]
    public bool Enable_Ipv6 { get; set; }

    /// <summary>
    /// 放行的目标地址
    /// </summary>
    [JsonProperty(PropertyName = "bypass_address")]
    public string Bypass_Address { get; set; }

    /// <summary>
    /// 放行的目标端口
    /// </summary>
    [JsonProperty(PropertyName = "bypass_port")]
    public string Bypass_Port { get; set; }

    /// <summary>
    /// Maps to redirector_address. Like the other address members, it holds a single string and
    /// stays null unless the caller sets it.
    /// </summary>
    [JsonProperty(PropertyName = "redirector_address")]
    public string Redirector_Address { get; set; }

    /// <summary>
    /// 开启加速延时
    /// </summary>
    [JsonProperty(PropertyName = "open_icmpdelay")]
    public bool OpenICMP_Delay { get; set; }

    /// <summary>
    /// 模拟延时
    /// </summary>
    [JsonProperty(PropertyName = "icmpdelay")]
    public int IcmpDelay { get; set; }

    /// <summary>
    /// ICMP加速
    /// </summary>
    [JsonProperty(PropertyName = "icmp_relay")]
    public bool IcmpProxy { get; set; }

    /// <summary>
    /// TCP日志
    /// </summary>
    [JsonProperty(PropertyName = "tcp_debug")]
    public bool TcpDebug { get; set; }

    /// <summary>
    /// 传输过滤端口
    /// </summary>
    [JsonProperty(PropertyName = "tls_dns_port")]
    public int Tls_Dns_Port { get; set; }

    /// <summary>
    /// 只代理HTTP/HTTPS流量
    /// </summary>
    [JsonProperty(PropertyName = "only_proxy_http")]
    public bool Only_Proxy_Http { get; set; }

    /// <summary>
    /// 放行指定的进程
    /// </summary>
    [JsonProperty(PropertyName = "bypss_processnames")]
    public string Bypass_ProcessNames { get; set; }

    /// <summary>
    /// 强制指定DNS服务器
    /// </summary>
    [JsonProperty(PropertyName = "dns_proxy_list")]
    public string DnsProxyList { get; set; }

    /// <summary>
    /// 阻止IPV6的DNS解析
    /// </summary>
    [JsonProperty(PropertyName = "block_ipv6_dns")]
    public bool DisabledIpv6Dns { get; set; }
}
