/*
 * Holds one proxy line record as string auto-properties with no logic. It carries three separate
 * endpoint sets: the main one (HostName, Port, Method, Password), an optional Ge set, and a dl set
 * for a docking platform, plus plugin options and a header value. Mode fields such as RoutingMode,
 * JinChenMoShi, MixedMode, Delay_ and Model are strings too, so a value like "0", "1" or "2" for
 * Model must be parsed by the caller. LineNode and LineGame tie the line to a node class and a
 * game.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// 外网SSR管理表
    /// </summary>
    [Serializable]
    public class ShadowsocksR
    {
        /// <summary>
        /// Every string starts null, so a caller that reads Port or GePort must handle null and
        /// text that is not a number before using it as a port.
        /// </summary>
        public ShadowsocksR()
        { }
        #region Model
        /// <summary>
        /// 唯一查询码
        /// </summary>
        public string SerialCode { set; get; }
        /// <summary>
        /// 游戏备注
        /// </summary>
        public string Remark { set; get; }
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string HostName { set; get; }
        /// <summary>
        /// GE服务器地址（可选）
        /// </summary>
        public string GeHostName { set; get; }
        /// <summary>
        /// 服务器端口
        /// </summary>
        public string Port { set; get; }
        /// <summary>
        /// GE服务器端口（可选）
        /// </summary>
        public string GePort { set; get; }
        /// <summary>
        /// 加密方式
        /// </summary>
        public string Method { set; get; }
        /// <summary>
        /// GE加密方式
        /// </summary>
        public string GeMethod { set; get; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { set; get; }
        /// <summary>
        /// 插件
        /// </summary>
        public string Plugin { set; get; }
        /// <summary>
        /// 插件选项（可选）
        /// </summary>
        public string Plugin_opts { set; get; }
        /// <summary>
        /// 线路类型
        /// </summary>
        public string LineType { set; get; }
        /// <summary>
        /// 状态 1是开启 00是关闭(暂时关闭此功能)
        /// </summary>
        public string State_ { set; get; }
        /// <summary>
        /// 路由模式(路由模式线路主要在扫图为主，主机对映必须包含扫图端口)
        /// </summary>
        public string RoutingMode { set; get; }
        /// <summary>
        /// 进程模式(自动连接进程模式游戏名称为EXE文件名称)
        /// </summary>
        public string JinChenMoShi { set; get; }
        /// <summary>
        /// 混合模式(基本用不到，混合模式是进程与模式结合，用于路由模式扫图不走代理，进程模式走代理进行加速)
        /// </summary>
        public string MixedMode { set; get; }
        /// <summary>
        /// 是否会延迟(当配置东南亚线路或港澳台线路时设置为1，这样可以加快分流延迟更快，分流客户端自动会筛选速度最优越的线路会实现自动分流)
        /// </summary>
        public string Delay_ { set; get; }
        /// <summary>
        /// 模式(0代表开启服务模式，1代表进程模式，2所有通道拦截模式) 
        /// </summary>
        public string Model { set; get; }
        /// <summary>
        /// 线路分类冷节点标识
        /// </summary>
        public string LineNode { set; get; }
        /// <summary>
        /// 线路游戏名称
        /// </summary>
        public string LineGame { set; get; }
        /// <summary>
        /// 对接平台加密方式
        /// </summary>
        public string dlMethod { set; get; }
        /// <summary>
        /// 对接平台端口
        /// </summary>
        public string dlPORT { set; get; }
        /// <summary>
        /// 对接平台密码
        /// </summary>
        public string dlPASSWORD { set; get; }
        /// <summary>
        /// 对接平台服务器地址
        /// </summary>
        public string dlHostName { set; get; }
        /// <summary>
        /// 协议头添加
        /// </summary>
        public string Heard { set; get; }
        #endregion Model

    }
}
