/*
 * Describes one game entry that the client lists and accelerates: names, type, images for several
 * views, the line type, hot and cold node lines with a display name, start and end nodes, the
 * acceleration method and platform, and a header value. Every member is a string auto-property,
 * including yes/no flags such as Ipv6Disable and FreeGame, so callers must parse them. NodeRemark
 * alone gets an initial value, from a ResourceLookup.ad call, instead of null. The class is marked
 * serializable, so it can be copied whole by the runtime serializers.
 */
using System;
namespace OSExtension.ViewModels
{
    /// <summary>
    /// 游戏信息表
    /// </summary>
    [Serializable]
    public class Game
    {
        /// <summary>
        /// The constructor does nothing, so NodeRemark's initializer still runs and every other
        /// string starts null.
        /// </summary>
        public Game()
        { }
        #region Model
        /// <summary>
        /// SerialCode has no doc comment and, like every field below, accepts any string without
        /// checks; HuoGameImageUrl and HuoGameImageUrls carry the same doc comment, but they are
        /// separate values.
        /// </summary>
        public string SerialCode { set; get; }
        /// <summary>
        /// 游戏名称
        /// </summary>
        public string GameName { set; get; }
        /// <summary>
        /// 游戏英文名
        /// </summary>
        public string GameEngName { set; get; }
        /// <summary>
        /// 游戏类型
        /// </summary>
        public string GameType { set; get; }
        /// <summary>
        /// 线路类型
        /// </summary>
        public string LineType { set; get; }
        /// <summary>
        /// 游戏路径URL地址
        /// </summary>
        public string GameRouteUrl { set; get; }
        /// <summary>
        /// 游戏图片url地址1
        /// </summary>
        public string GameImageUrl { set; get; }
        /// <summary>
        /// 我的游戏图片路径
        /// </summary>
        public string MyGameImageUrl { set; get; }
        /// <summary>
        /// 搜索游戏图片路径
        /// </summary>
        public string SUGameImageUrl { set; get; }
        /// <summary>
        /// 游戏图片url地址2
        /// </summary>
        public string GameImageUrl_ { set; get; }
        /// <summary>
        /// 是否禁用Ipv6
        /// </summary>
        public string Ipv6Disable { set; get; }
        /// <summary>
        /// 连接地址
        /// </summary>
        public string HostURL { set; get; }
        /// <summary>
        /// 冷节点线路
        /// </summary>
        public string GameNode { set; get; }
        /// <summary>
        /// 是否首个游戏免费
        /// </summary>
        public string FreeGame { set; get; }
        /// <summary>
        /// 热节点线路
        /// </summary>
        public string GameHuoNode { set; get; }
        /// <summary>
        /// 热节点展示名称
        /// </summary>
        public string HuoName { set; get; }
        /// <summary>
        /// 角标logo图
        /// </summary>
        public string HuoGameImageUrl { set; get; }
        /// <summary>
        /// 角标logo图
        /// </summary>
        public string HuoGameImageUrls { set; get; }
        /// <summary>
        /// 终点节点
        /// </summary>
        public string GameJieDian { set; get; }
        /// <summary>
        /// 请求始点
        /// </summary>
        public string GameQiDong { set; get; }
        /// <summary>
        /// 加速方式
        /// </summary>
        public string JiaSuFangShi { set; get; }
        /// <summary>
        /// 加速平台
        /// </summary>
        public string JiaSuPingTai { set; get; }
        /// <summary>
        /// 结点
        /// </summary>
        public string JieTiam { set; get; }
        /// <summary>
        /// 协议头
        /// </summary>
        public string Header { set; get; }
        #endregion Model

        /// <summary>
        /// 返回除开头 0：的节点
        /// </summary>
        public string NodeRemark { get; set; } = ResourceLookup.ad(1165515083);
    }
}
