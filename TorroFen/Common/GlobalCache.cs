/*
 * Holds process-wide mutable state in static fields: the version string, the client config, lists
 * of games, announcements, nodes, users, routes and ads, and the currently selected game and node.
 * Fields set to null! start unassigned and must be set before use. WebHook.Start and Stop call Set
 * and Save on Config. The WebHookConfig constructor reads CurrentGames.Header for aes-256-cfb
 * nodes.
 */
namespace TorroFen.Common
{
    using OSExtension;
    using OSExtension.ViewModels;
    using System.Collections.Generic;

    /// <summary>
    /// Nothing here is synchronized; every caller reads and writes the same static instances for
    /// the lifetime of the process.
    /// </summary>
    internal class GlobalCache
    {
        //版本号
        internal static string V { get; set; } = "1.1.3.4";

        /// <summary>
        /// client 本地配置
        /// </summary>
        internal static Config Config = null!;

        /// <summary>
        /// 本地节点
        /// </summary>
        internal static List<ShadowsocksR> SSRListcs = new List<ShadowsocksR>();

        /// <summary>
        /// 本地配置
        /// </summary>
        internal static Settings CurrentSetting = new Settings();

        /// <summary>
        /// 当前加速器信息
        /// </summary>
        internal static Game CurrentGamecs = new Game();
        /// <summary>
        /// eMain对象
        /// </summary>
        internal static EMailManageMent EMailManageMent = null!;

        //游戏列表
        internal static List<Game> GamesList = new List<Game>();
        //公告列表
        internal static List<Announcement> AnnounceList = new List<Announcement>();
        // 我的加速器游戏
        internal static List<Game> MyGamesList = new List<Game>();

        // 获取活动游戏
        internal static List<Game> HuoGamesList = new List<Game>();

        //节点列表
        internal static List<ShadowsocksR> SSRList = new List<ShadowsocksR>();
        // 登录用户信息
        internal static List<User> UserList = new List<User>();

        //通过一个代理节点
        internal static ShadowsocksR CurrentSSR = null!;

        internal static ShadowsocksR CurrentSSRs = null!;

        //当前一个游戏信息
        internal static Game CurrentGame = null!;
        //当前一个游戏节点信息
        internal static Game CurrentGames = null!;

        //当前一个游戏节点信息
        internal static Game HuoCurrentGame = null!;


        //当前游戏路由数组
        internal static List<string> CurrentRoute = new List<string>();
        //当前游戏路由数组 (TUN)
        internal static List<string> CurrentRouteTun = new List<string>();
        //广告数据
        internal static List<Advertising> Advertising = new List<Advertising>();
    }
}
