/*
 * The main window and the program's start. It sets up the local config and settings, loads the
 * server's settings and shows LoadingPage, which moves on to StorePage; it then offers the update
 * and notice dialogs. A game chosen on the store page opens the line chooser, and the line chosen
 * there is accelerated in the mode the chooser stored. The window also opens the settings, runs
 * the two network repairs, stops the acceleration and, unless a choice was saved, asks before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using OSExtension.ViewModels;
using TorroFen.BLL;
using TorroFen.Common;
using TorroFen.Controllers;
using TorroFen.Models;
using TorroFen.Pages;
using TorroFen.Utils;
using TorroFen.Views;

namespace TorroFen
{
    public partial class MainWindow : Window
    {
        private readonly IAccService webHook = new WebHook();

        public MainWindow()
        {
            InitializeComponent();
            Global.mainView = this;
            GlobalCache.Config = new Config(ConfigHelper.GetConfigPath());
            Global.Settings = new TUNConfig.Setting { Ipv6 = GlobalCache.Config.Get("Ipv6AuTo") == "Yes" };
            GlobalCache.CurrentSetting = new SettingsBLL().Find();
            MainFrame.Navigate(new LoadingPage());
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var version = new YDVersionBLL().Find("bririria");
            if (version != null && version.Version != GlobalCache.V)
            {
                new MessageUpdate($"发现新版本 {version.Version}") { Owner = this }.ShowDialog();
            }
            if (Global.Settings.ShowForMe != "DontShow")
            {
                new MessageForMe(GlobalCache.CurrentSetting.TxtHuoDong) { Owner = this }.ShowDialog();
            }
        }

        /// <summary>
        /// Shows on the store page the games whose name contains the text.
        /// </summary>
        internal Task SearchGameByGameNameAsync(string name)
        {
            if (MainFrame.Content is StorePage store)
            {
                store.ShowGames(GlobalCache.GamesList.Where(x => x.GameName != null && x.GameName.Contains(name)).ToList());
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the line chooser for the game over a dimmed window, and accelerates the line it
        /// returns; a helper that fails is reported in a message box.
        /// </summary>
        internal async void ChooseLine(Game game)
        {
            GlobalCache.CurrentGames = game;
            BackgroundMask.Visibility = Visibility.Visible;
            if (new ChooseLineView(game.GameType) { Owner = this }.ShowDialog() == true && GlobalCache.CurrentSSR != null)
            {
                try
                {
                    await Accelerate(game, GlobalCache.CurrentSSR);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        internal void HideBackground()
        {
            BackgroundMask.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Starts the local proxy toward the line, then a console game's gateway, or the process
        /// and route helpers that the chosen mode names; mixed mode starts both.
        /// </summary>
        private async Task Accelerate(Game game, ShadowsocksR ssr)
        {
            webHook.Start(new WebHookConfig(ssr.HostName, int.Parse(ssr.Port), ssr.Method, ssr.Password));
            if (game.GameType != "游戏")
            {
                new ConsoleWindow().Show();
                await Task.Run(() => new ZCYController().Pcap());
                return;
            }
            var nf = new NFController(ssr);
            if (IsOn(Global.Settings.JinChenMoShi) || IsOn(Global.Settings.HunHeMoShi))
            {
                GlobalCache.CurrentRoute = new List<string> { game.GameRouteUrl };
                await Task.Run(nf.PipStart);
            }
            if (IsOn(Global.Settings.LuYouMoShi) || IsOn(Global.Settings.HunHeMoShi))
            {
                await nf.StartAsync(game.JieTiam);
            }
        }

        private static bool IsOn(string? mode)
        {
            return mode != null && mode != "no";
        }

        private void BtnStop_Click(object sender, RoutedEventArgs e)
        {
            webHook.Stop();
            NFController.ProcessExited(this, EventArgs.Empty);
        }

        private void BtnSetting_Click(object sender, RoutedEventArgs e)
        {
            Global.Setting = new Window { Title = "设置", Owner = this, SizeToContent = SizeToContent.WidthAndHeight, Content = new SettingsPage() };
            Global.Setting.ShowDialog();
        }

        /// <summary>
        /// Empties the hosts file, which leaves Windows' defaults, and flushes the DNS cache.
        /// </summary>
        internal void ResetHost(object sender, RoutedEventArgs e)
        {
            Snippets.RunApp("cmd.exe", @"/c type nul > %SystemRoot%\System32\drivers\etc\hosts", true);
            Snippets.RunApp("ipconfig", "/flushdns", true);
        }

        /// <summary>
        /// Resets the Winsock catalog, which removes the layered service providers in it.
        /// </summary>
        internal void ResetLSP(object sender, RoutedEventArgs e)
        {
            Snippets.RunApp("netsh", "winsock reset", true);
        }

        internal void SystemBtn_Min(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// The choice MessageBoxViewStop saved in NoDisplayed: "True" quits, "False" minimises, and
        /// anything else asks.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            switch (GlobalCache.Config.Get("NoDisplayed"))
            {
                case "True":
                    NFController.ProcessExited(this, EventArgs.Empty);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                    break;
                case "False":
                    SystemBtn_Min(this, new RoutedEventArgs());
                    break;
                default:
                    new MessageBoxViewStop { Owner = this }.ShowDialog();
                    break;
            }
        }
    }
}
