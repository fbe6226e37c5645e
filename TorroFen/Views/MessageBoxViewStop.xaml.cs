/*
 * Asks the user whether to minimise or to stop accelerating and quit, over the same wallpaper
 * logic as the other dialogs. The OK button acts on whichever radio button is checked. The
 * checkbox decides whether that choice is saved to the config key NoDisplayed. Cancel only closes
 * the dialog.
 */
using TorroFen.BLL;
using TorroFen.Common;
using TorroFen.Common.NetHelper;
using OSExtension.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static TorroFen.Common.SettingUtils;
using static System.Net.Mime.MediaTypeNames;

namespace TorroFen.Views
{
    /// <summary>
    /// MessageBoxViewStop.xaml 的交互逻辑实现
    /// </summary>

    public partial class MessageBoxViewStop : Window
    {

        private readonly UserBLL userBLL = new UserBLL();
        /// <summary>
        /// Wallpaper URI from the config; null keeps the XAML background.
        /// </summary>
        string BiZhi = GlobalCache.Config.Get("BiZhi");

        public List<Game> AllGamesList = new List<Game>();
        /// <summary>
        /// 构造函数
        /// </summary>
        public MessageBoxViewStop()
        {
            InitializeComponent();
            if (BiZhi != null)
            {
                {
                    if (File.Exists(new Uri(BiZhi).LocalPath)) // 判断文件是否在给定的目录下存在
                    {

                        ImageBrush myBrush = new ImageBrush
                        {
                            ImageSource = new BitmapImage(
                            new Uri(BiZhi))
                        };
                        this.bizhi.Background = myBrush;
                    }
                    else
                    {
                        // A configured wallpaper missing on disk falls back to the packaged
                        // default image.
                        ImageBrush myBrush = new ImageBrush
                        {
                            ImageSource = new BitmapImage(
                            new Uri("pack://application:,,,/resources/Images/Main.jpg"))
                        };
                        this.bizhi.Background = myBrush;
                    }
                }
            }

        }

        /// <summary>
        /// 取消按钮的Click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnOK_click(object sender, RoutedEventArgs e)
        {
            // With neither radio button checked, nothing happens and the dialog stays open.
            if (radioButton2.IsChecked.GetValueOrDefault())
            {
                
                // Minimising goes through the main view's own handler, passing on this click's
                // sender and arguments.
                Global.mainView.SystemBtn_Min(sender, e);
                if (checkBox.IsChecked.GetValueOrDefault(false))
                {
                    if (radioButton2.IsChecked.GetValueOrDefault())
                    {
                        // bool.ToString stores the minimise choice as "False".
                        GlobalCache.Config.Set("NoDisplayed", false.ToString());
                        GlobalCache.Config.Save();
                    }
                }
                this.Close();
            }
            else if (radioButton.IsChecked.GetValueOrDefault())
            {
               
                this.Close();
                // Quitting ends a fixed list of helper processes by name before ending this
                // process.
                ProcessHelper.KillMultipleProcesses(new[] { "switchsocks", "BririRiaHttp", "BririRiaProxy", "BririRiaAcc.Console", "BririRiaAcc.tuntap", "ss_privoxy", "BririRiaNewProxy" });
                if (checkBox.IsChecked.GetValueOrDefault(false))
                {
                    if (radioButton.IsChecked.GetValueOrDefault())
                    {
                        // The quit choice is stored as "True" and saved before the Kill below,
                        // because Kill ends the process at once without running shutdown code or
                        // Closed handlers.
                        GlobalCache.Config.Set("NoDisplayed", true.ToString());
                        GlobalCache.Config.Save();
                    }
                }
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
           
        }
         
        private void MyClosed(object sender, EventArgs e)
        {

        }
    }
}
