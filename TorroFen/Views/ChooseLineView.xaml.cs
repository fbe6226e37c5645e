/*
 * Runs the node picker window. The left list shows the game's regions from QFlist. Choosing a
 * region filters the global node list by that region and sorts it by numeric delay. A pass on the
 * UI thread then marks the first node as recommended and moves nodes remembered in config to just
 * below it. The static list field is the shared working set: selection, search, refresh and the
 * marking routines all replace or change it, and listView1 is then pointed at it again and
 * refreshed. Choosing a node stores it as GlobalCache.CurrentSSR and saves its remark under the
 * region's config key, which the marking step reads back on the next visit.
 */
#pragma warning disable CS8625
#pragma warning disable CS8600
#pragma warning disable CS8604

using TorroFen.Common;
using OSExtension.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TorroFen;

namespace TorroFen.Views
{
    /// <summary>
    /// ChooseLineView.xaml 的交互逻辑
    /// </summary>
    public partial class ChooseLineView : Window
    {
        /// <summary>
        /// Item source of listBoxGameArea, bound in the one-argument constructor. The region
        /// handler uses the list box's SelectedIndex directly as an index into this list, so the
        /// two must stay in the same order.
        /// </summary>
        internal readonly List<Game> QFlist = new List<Game>();
        /// <summary>
        /// Background image location from config, read once when the window is created. It must be
        /// an absolute URI, because the constructor passes it straight to new Uri, which rejects
        /// relative paths.
        /// </summary>
        private string BiZhi = GlobalCache.Config.Get("BiZhi");
        /// <summary>
        /// Resets the chosen-node label to "未选择" and publishes this window through
        /// Global.chooseView, which the region handler later uses. Shows the current game's name and
        /// applies the configured background.
        /// </summary>
        internal ChooseLineView()
        {
            InitializeComponent();
            Global.Settings.LocalAddreslistjiedian = "未选择";
            Global.chooseView = this;
            JieGameName.Text = GlobalCache.CurrentGames.GameName;
            // With no BiZhi configured, the border keeps the background declared in XAML.
            if (BiZhi != null)
            {
                ImageBrush backgroundImageBrush;

                // Existence is checked on the URI's local path. A configured file that no longer
                // exists falls back to the packaged Main.jpg instead of loading a missing image.
                if (File.Exists(new Uri(BiZhi).LocalPath))
                {
                    backgroundImageBrush = new ImageBrush(new BitmapImage(new Uri(BiZhi)));
                    bizhi.Background = backgroundImageBrush;
                }
                else
                {
                    ImageBrush backgroundImageBrushURI = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/resources/Images/Main.jpg")));//使用默认背景
                    bizhi.Background = backgroundImageBrushURI;
                }
            }
        }



        /// <summary>
        /// 根据节点名称搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnSearchMain_Click(object sender, RoutedEventArgs e)
        {
            // Wired to the search box's KeyUp, so every key release runs the search again with the
            // trimmed text.
            var n = sender as TextBox;
            // The returned task is not awaited. The method does all its work synchronously and
            // only queues the marking pass on the dispatcher.
            SearchGameByGameNameAsync(n.Text.Trim());
        }

        /// <summary>
        /// 根据节点名称搜索
        /// </summary>
        /// <param name="name"></param>
#pragma warning disable CS1998 // 异步方法缺少 "await" 运算符，将以同步方式运行
        internal async Task SearchGameByGameNameAsync(string name)
#pragma warning restore CS1998 // 异步方法缺少 "await" 运算符，将以同步方式运行
        {
            // 将委托添加到事件队列
            Dispatcher.BeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                // 清除 Model 属性的值
                foreach (var item in list)
                {
                    // The queued delegate runs after this handler returns. It enumerates the
                    // static list as it is then, which is the filtered result built below, and not
                    // the list from before the search.
                    item.Model = null;
                    item.Plugin = null;
                    item.GeHostName = null;
                }

                // 找到延迟最低的 ShadowsocksR 项
                var lowestDelayItem = list.FirstOrDefault();

                // 为延迟最低的 Model 属性赋值
                if (lowestDelayItem != null)
                {
                    // The first item of the filtered list gets the recommended label. The filtered
                    // list keeps SSRList order and is not re-sorted by delay here.
                    lowestDelayItem.Model = "推荐节点";
                }

                // 为其他项的 Model 属性赋值
                foreach (var item in list.Where(x => x != lowestDelayItem))
                {
                    item.Plugin = "其他节点";
                }
            }));


            // An empty box shows the JieGameName_Copy placeholder and empties the node list
            // instead of listing every node.
            if (string.IsNullOrEmpty(name))
            {
                JieGameName_Copy.Visibility = Visibility.Visible;
                list.Clear();
            }
            else
            {
                JieGameName_Copy.Visibility = Visibility.Collapsed;
                // A node matches when its remark contains the typed text and also contains at
                // least one single character of LocalAddres2. For example, with LocalAddres2 "首尔"
                // (set for 韩国), a remark with either '首' or '尔' passes the second test.
                var datas = GlobalCache.SSRList
    .Where(t => t.Remark.Contains(name) &&
                t.Remark.IndexOfAny(Global.Settings.LocalAddres2.ToCharArray()) != -1)
    .ToList();
                // Cleared and refilled in place rather than replaced, so the delegate queued above
                // sees the new contents.
                list.Clear();
                list.AddRange(datas);




            }
            listView1.ItemsSource = list;
            // Both the List and its items lack change notification, so the view is refreshed by
            // hand.
            CollectionViewSource.GetDefaultView(listView1.ItemsSource).Refresh();
            // Clearing the region selection keeps the search result as the shown list. The region
            // handler returns early when the index is -1.
            listBoxGameArea.SelectedItem = null;

        }

      /// <summary>
      /// Runs synchronously up to its await, so list has already been replaced by the region's
      /// sorted nodes when the caller continues. The labels and history moves are applied later on
      /// the UI thread, where search and region changes also change the list.
      /// </summary>
      internal async Task RefreshAllSSR(string lineNode)
        {
            // Exact match on LineNode. The region name passed by the handler must equal the node's
            // LineNode string.
            list = GlobalCache.SSRList.Where(t => t.LineNode == lineNode).ToList();
            // Sorted by integer value, so delays "120", "35", "8" become 8, 35, 120 rather than
            // string order. Every Delay_ must parse as an int, or int.Parse throws.
            list = list.OrderBy(x => int.Parse(x.Delay_)).ToList();
            await Task.Run(async () => { await RefreshSSRAsync(); });
        }

        /// <summary>
        ///选中的游戏
        /// </summary>
        void SelectGameAreaByDefault()
        {
            // Selecting the matching entry raises SelectionChanged, which loads that region's
            // nodes. When no entry matches, nothing is selected and the node list stays as it was.
            var defaultGameJieDian = GlobalCache.CurrentGames.GameJieDian;
            var defaultSelectGame = listBoxGameArea.Items.OfType<Game>().FirstOrDefault(item => item.GameJieDian == defaultGameJieDian);

            if (defaultSelectGame != null)
            {
                listBoxGameArea.SelectedItem = defaultSelectGame;
            }
        }


        /// <summary>
        /// 页面一切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void ListBoxGameArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Hides the placeholder after the index check, so a search that clears the selection
            // keeps the placeholder it has just shown.
            if (listBoxGameArea.SelectedIndex < 0)
            {
                return;
            }
            Global.chooseView.JieGameName_Copy.Visibility = Visibility.Collapsed;//添加节点隐藏掉
            // Relies on QFlist being the list box's item source, so the selected index addresses
            // the same Game.
            GlobalCache.CurrentGame = QFlist[listBoxGameArea.SelectedIndex];

            // 定义一个字典，映射不同的游戏节点和对应的方法
            var gameNodeMethods = new Dictionary<string, Action>
    {
        { "国服", () => RefreshAllSSR("国服") },
        { "日本", () => RefreshAllSSR("日本") },
        { "日服", () => RefreshAllSSR("日服") },
        { "中国香港", () => RefreshAllSSR("中国香港") },
        { "中国台湾", () => RefreshAllSSR("中国台湾") },
        { "韩国", () => RefreshAllSSR("韩国") },
        { "全区服", () => RefreshAllSSR("全区服") },
        { "测试服", () => RefreshAllSSR("测试服") },
        { "新加坡", () => RefreshAllSSR("新加坡") },
        { "北美", () => RefreshAllSSR("北美") },
        { "欧洲", () => RefreshAllSSR("欧洲") },
        { "东南亚", () => RefreshAllSSR("东南亚") },
        { "法国", () => RefreshAllSSR("法国") },
        { "泰国", () => RefreshAllSSR("泰国") },
        { "马来西亚", () => RefreshAllSSR("马来西亚") },
        { "菲律宾", () => RefreshAllSSR("菲律宾") },
        { "曼谷", () => RefreshAllSSR("曼谷") },
        { "亚服", () => RefreshAllSSR("亚服") },
        { "俄罗斯", () => RefreshAllSSR("俄罗斯") },
        { "澳大利亚", () => RefreshAllSSR("澳大利亚") },
        { "莫斯科", () => RefreshAllSSR("莫斯科") },
        { "阿根廷", () => RefreshAllSSR("阿根廷") },
        { "土耳其", () => RefreshAllSSR("土耳其") },
        { "加拿大", () => RefreshAllSSR("加拿大") }
    };

            // 尝试从字典中获取对应的方法并执行
            if (gameNodeMethods.TryGetValue(GlobalCache.CurrentGame.GameHuoNode, out var method))
            {
       
                // Korea's nodes are filtered by "首尔" instead of the region name. Every other
                // region uses its own name as the LocalAddres2 filter.
                Global.Settings.LocalAddres2 = GlobalCache.CurrentGame.GameHuoNode == "韩国" ? "首尔" : GlobalCache.CurrentGame.GameHuoNode;
 
                // Regions missing from the dictionary skip this block and leave the node list
                // unchanged. The invoked Action discards the task RefreshAllSSR returns.
                method?.Invoke();
                // Assigned again because RefreshAllSSR replaced the list object, and the view
                // still held the old one.
                listView1.ItemsSource = list;
                listView1.Items.Refresh();
            }
        }


        /// <summary>
        /// Runs the parameterless constructor first for setup and the background.
        /// </summary>
        internal ChooseLineView(string linetype):this()
        {
            if (linetype == "游戏")
            {
                // Setting IsChecked raises the Checked event, so MOSHITHREE runs here and may
                // switch to process or route mode instead.
                MoShiThree.IsChecked = true;
                Common.Search.BtnDistrict_Click();
            }

            //初始化监听
            listBoxGameArea.ItemsSource = QFlist;



            SelectGameAreaByDefault();
                    // Needed because a plain List gives WPF no change notification when QFlist's
                    // contents change.
                    listBoxGameArea.Items.Refresh(); // 刷新列表   
        }

        /// <summary>
        /// 刷新节点
        /// </summary>
#pragma warning disable CS1998 // 异步方法缺少 "await" 运算符，将以同步方式运行
        internal async Task RefreshSSRAsync()
#pragma warning restore CS1998 // 异步方法缺少 "await" 运算符，将以同步方式运行
        {
            // Runs on the UI thread, through the window's dispatcher, so the shared list and its
            // items are never changed by two threads at once.
            await Dispatcher.InvokeAsync(async () =>
            {

                // 清除 Model 属性的值
                foreach (var item in list)
                {
                    // All three label fields are cleared first, so labels from an earlier region
                    // or search never carry over.
                    item.Model = null;
                    item.Plugin = null;
                    item.GeHostName = null;
                }

                // 找到延迟最低的 ShadowsocksR 项
                var lowestDelayItem = list.FirstOrDefault();

                // 为延迟最低的 Model 属性赋值
                if (lowestDelayItem != null)
                {
                    // The list is sorted by delay before this runs, so index 0 is the lowest-delay
                    // node.
                    lowestDelayItem.Model = "推荐节点";
                }

                // 为其他项的 Model 属性赋值
                foreach (var item in list.Where(x => x != lowestDelayItem))
                {
                    item.Plugin = "其他节点";
                }
                // Each region key is looked up in config, and a remembered node is moved to index
                // 1. A later match pushes earlier ones down, so the last matching key ends up
                // directly under the recommended node.
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "QQF");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "HK");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "JP");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "JPServer");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "USA");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "Asia");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "AUS");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "EUR");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "RUSS");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "TUR");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "TW");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "KR");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "SG");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "CN");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "RA");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "SEA");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "CAN");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "THA");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "MAS");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "BG");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "BKK");
                await MoveItemToFirstPositionAndUpdateUIAsync(list, "Fr");

            }).Task.Unwrap();
        }




        private async Task MoveItemToFirstPositionAndUpdateUIAsync(List<ShadowsocksR> list, string serverName)
        {
            // Reads the remark that BtnChoose_Click saved for this region key. No saved value
            // means no move.
            var historyNode = GlobalCache.Config.Get(serverName);
            if (historyNode != null)
            {
                // Matched by remark, the same value BtnChoose_Click stores. Example: with [A, B,
                // C] and the saved remark equal to C's, the result is [A, C, B], and C is labelled
                // "历史节点".
                var itemToMove = list.FirstOrDefault(x => x.Remark == historyNode);
                if (itemToMove != null)
                {
                    itemToMove.GeHostName = "历史节点";
                    list.Remove(itemToMove);
                    // Inserting at 1 keeps the recommended node at index 0 unless the moved item
                    // was that node itself; a node that was alone goes back to index 0.
                    list.Insert(Math.Min(1, list.Count), itemToMove);
                    await Dispatcher.InvokeAsync(() => { });
                }
            }
            await Task.CompletedTask;
        }



        /// <summary>
        /// 系统按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnSysClose(object sender, RoutedEventArgs e)
        {
            // Resets the chosen-node label so the next opening starts from "未选择".
            Global.Settings.LocalAddreslistjiedian = "未选择";
            Close();

        }

        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BrnBake_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns false to its
            // caller.
            this.DialogResult = false;
        }


#pragma warning disable CS4014 // 由于调用不会等待，因此在调用完成前将继续执行当前方法
        internal async void BrnRefresh_Click(object sender, RoutedEventArgs e)
#pragma warning restore CS4014 // 由于调用不会等待，因此在调用完成前将继续执行当前方法
        {
            // The pings go over a copy, so a search or region change meanwhile does not change
            // the list that they walk.
            var nodes = list.ToList();
            await Task.Run(() =>
            {

                // Each node is pinged by HostName on a thread-pool thread, and the result is
                // stored as text in Delay_, the same string the sorts parse.
                nodes.ForEach(t => t.Delay_ = NetHelper.Icmppings(t.HostName).ToString());


            });

           // Numeric sort, as in RefreshAllSSR, followed by a manual view refresh, since the list
           // gives no notifications.
           list = list.OrderBy(x => int.Parse(x.Delay_)).ToList();
            listView1.ItemsSource = list;
            CollectionViewSource.GetDefaultView(listView1.ItemsSource).Refresh();
        }



        /// <summary>
        /// 加速方式2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MOSHITWO(object sender, RoutedEventArgs e)
        {


            // Process mode copies the game's acceleration type into JinChenMoShi and sets route
            // and mixed mode to "no". Types other than the six listed only show the failure
            // dialog.
            switch (GlobalCache.CurrentGames.JiaSuFangShi)
            {
                case "ss":
                    Global.Settings.JinChenMoShi = "ss"; //进程模式
                    Global.Settings.LuYouMoShi = "no"; //路由模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式
                    break;
                case "sk5ps":
                    Global.Settings.JinChenMoShi = "sk5ps"; //进程模式
                    Global.Settings.LuYouMoShi = "no"; //路由模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式
                    break;
                case "sk5exe":
                    Global.Settings.JinChenMoShi = "sk5exe"; //进程模式
                    Global.Settings.LuYouMoShi = "no"; //路由模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式
                    break;
                case "sk5":
                    Global.Settings.JinChenMoShi = "sk5"; //进程模式
                    Global.Settings.LuYouMoShi = "no"; //路由模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式
                    break;
                case "ssr":
                    Global.Settings.JinChenMoShi = "ssr"; //进程模式
                    Global.Settings.LuYouMoShi = "no"; //路由模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式

                    break;
                case "ssdll":
                    Global.Settings.JinChenMoShi = "ssdll"; //进程模式
                    Global.Settings.LuYouMoShi = "no"; //路由模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式

                    break;
                default:
                    var fen = new MessageWindow("加速失败,请联系管理员 QQ:123456789");
                    fen.ShowDialog();
                    break;

            }


            // The label and column binding below are set whichever case ran.
            Global.Settings.JieDianMoShi = "进程模式";
            // The mode column now shows each row's JinChenMoShi value.
            moshi.DisplayMemberBinding = new Binding("JinChenMoShi");
            // The footer reads "<chosen remark> | <mode>", for example "未选择 | 进程模式" before a node
            // is picked.
            JieGameNameTiShi.Text = $"{Global.Settings.LocalAddreslistjiedian} | {Global.Settings.JieDianMoShi}";//底边显示当前模式
        }

        /// <summary>
        /// 加速方式1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MOSHIONE(object sender, RoutedEventArgs e)
        {
            // Route mode maps ssr to ssrtun, ss to tun and sk5 to sk5tun. The other process-mode
            // types, such as sk5ps, sk5exe and ssdll, get the failure dialog here.
            switch (GlobalCache.CurrentGames.JiaSuFangShi)
            {
                case "ssr":
                    Global.Settings.JinChenMoShi = "no"; //进程模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式
                    Global.Settings.LuYouMoShi = "ssrtun"; //路由活动类型
                    break;
                case "ss":
                    Global.Settings.JinChenMoShi = "no"; //进程模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式
                    Global.Settings.LuYouMoShi = "tun"; //路由活动类型
                    break;
                case "sk5":
                    Global.Settings.JinChenMoShi = "no"; //进程模式
                    Global.Settings.HunHeMoShi = "no"; //混合模式
                    Global.Settings.LuYouMoShi = "sk5tun"; //路由活动类型
                    break;
                default:
                    var fen = new MessageWindow("加速失败,请联系管理员 QQ:123456789");
                    fen.ShowDialog();
                    break;

            }
            Global.Settings.JieDianMoShi = "路由模式";
            JieGameNameTiShi.Text = $"{Global.Settings.LocalAddreslistjiedian} | {Global.Settings.JieDianMoShi}";//底边显示当前模式
            moshi.DisplayMemberBinding = new Binding("LuYouMoShi");
        }

        /// <summary>
        /// 加速方式3
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MOSHITHREE(object sender, RoutedEventArgs e)
        {
            // A game without a route URL cannot use mixed or process mode. Both are disabled, and
            // route mode is forced.
            if (GlobalCache.CurrentGames.GameRouteUrl == "")
            {
                MoShiTwo.IsChecked = false;
                MoShiTwo.IsEnabled = false;
                MoShiThree.IsChecked = false;
                MoShiThree.IsEnabled = false;
                // Checking MoShiOne raises its Checked event, which runs MOSHIONE, and the direct
                // call below applies the same settings.
                MoShiOne.IsChecked = true;
                MOSHIONE(sender, e);
            }
            else if (GlobalCache.CurrentGames.JieTiam == "")
            {
                MoShiOne.IsChecked = false;
                MoShiOne.IsEnabled = false;
                MoShiThree.IsChecked = false;
                MoShiThree.IsEnabled = false;
                MoShiTwo.IsChecked = true;
                MOSHITWO(sender, e);
            }
            else
            {

                // Mixed mode sets only HunHeMoShi, using a combined value per type, such as
                // "ss/sstun" for ss.
                switch (GlobalCache.CurrentGames.JiaSuFangShi)
                {
                    case "ssr":
                        Global.Settings.JinChenMoShi = "no"; //进程模式
                        Global.Settings.LuYouMoShi = "no"; //路由模式
                        Global.Settings.HunHeMoShi = "ssrtun"; //混合模式
                        break;
                    case "ss":
                        Global.Settings.JinChenMoShi = "no"; //进程模式
                        Global.Settings.LuYouMoShi = "no"; //路由模式
                        Global.Settings.HunHeMoShi = "ss/sstun"; //混合模式
                        break;
                    case "sk5":
                        Global.Settings.JinChenMoShi = "no"; //进程模式
                        Global.Settings.LuYouMoShi = "no"; //路由模式
                        Global.Settings.HunHeMoShi = "sk5/sk5tun"; //混合模式
                        break;
                    default:
                        var fen = new MessageWindow("加速失败,请联系管理员 QQ:123456789");
                        fen.ShowDialog();
                        break;

                }
                Global.Settings.JieDianMoShi = "混合模式";
                JieGameNameTiShi.Text = $"{Global.Settings.LocalAddreslistjiedian} | {Global.Settings.JieDianMoShi}";//底边显示当前模式

                moshi.DisplayMemberBinding = new Binding("HunHeMoShi");
            }
        }

        /// <summary>
        /// 设置加速节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BtnChoose_Click(object sender, RoutedEventArgs e)
        {
            // A selected node becomes the current node. Its remark, which
            // ListView1_SelectionChanged stored in LocalAddreslistjiedian, is saved under the
            // region's config key.
            var s = listView1.SelectedItem as ShadowsocksR;
            if (s != null)
            {

                GlobalCache.CurrentSSR = s;
                // Keys are substrings checked against LineNode. For example, LineNode "中国香港"
                // contains "香港" and is saved under HK, the key RefreshSSRAsync reads back.
                var regionToConfigKey = new Dictionary<string, string>
{
    {"香港", "HK"},
    {"日本", "JP"},
    {"日服", "JPServer"},
    {"韩国", "KR"},
    {"台湾", "TW"},
    {"北美", "USA"},
    {"澳大利亚", "AUS"},
    {"欧洲", "EUR"},
    {"俄罗斯", "RUSS"},
    {"新加坡", "SG"},
    {"国服", "CN"},
    {"全区服", "QQF"},
    {"阿根廷", "RA"},
    {"东南亚", "SEA"},
    {"亚服", "Asia"},
    {"加拿大", "CAN"},
    {"泰国", "THA"},
    {"马来西亚", "MAS"},
    {"菲律宾", "BG"},
    {"曼谷", "BKK"},
    {"法国", "Fr"},
    {"土耳其", "TUR"}
};

                foreach (var kvp in regionToConfigKey)
                {
                    if (s.LineNode.Contains(kvp.Key))
                    {
                        // Only the first matching key is written and saved. A node whose LineNode
                        // contains no key is not remembered.
                        GlobalCache.Config.Set(kvp.Value, Global.Settings.LocalAddreslistjiedian);
                        GlobalCache.Config.Save();
                        break;
                    }
                }

                // Closes the dialog with a true result for the caller.
                this.DialogResult = true;
            }
            else
            {
                // The assignment selects row 1 in the view and also yields 1 as the index. The
                // second listed node, which follows the recommended one, becomes CurrentSSR; with a
                // single node it is that one, and with none CurrentSSR is null.
                GlobalCache.CurrentSSR = list.ElementAtOrDefault(listView1.SelectedIndex = Math.Min(1, list.Count - 1));
                this.DialogResult = true;
            }

        }

        //SsrListView
        static List<ShadowsocksR> list = new List<ShadowsocksR>();

        /// <summary>
        /// 切换按钮文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Binds the button text to the "Acceleration2" entry of LanguageManager.Instance
            // through its indexer, so the text follows that object's value.
            Binding myBinding = new Binding("[Acceleration2]")
            {
                Source = LanguageManager.Instance
            };

            JiaSu.SetBinding(ContentControl.ContentProperty, myBinding);

            // 检查鼠标是否在 listView1 上
            if (listView1.SelectedItem != null)
            {
                // 检查用户是否通过鼠标选择了项
                var value = listView1.SelectedItem as ShadowsocksR;
                // Keeps the remark of the clicked node as the chosen-node label, which
                // BtnChoose_Click later saves to config.
                Global.Settings.LocalAddreslistjiedian = value.Remark;
                JieGameNameTiShi.Text = $"{Global.Settings.LocalAddreslistjiedian} | {Global.Settings.JieDianMoShi}";
            }
        }


        /// <summary>
        ///窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MyClosed(object sender, EventArgs e)
        {
            // Resets the process-wide WPF render mode and asks the main window to hide its
            // background when this window closes.
            RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
            Global.mainView.HideBackground();
            
        }
    }
}
