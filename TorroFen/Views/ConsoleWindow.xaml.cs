/*
 * Shows the current connection details in a dialog owned by the main window, drawn over the user's
 * wallpaper. The constructor registers the window in Global.consoleView and sets the background. It
 * then starts a retry timer that calls RefreshData every two seconds while the location block still
 * holds the placeholder text from the XAML or the firewall hint that RefreshData leaves there while
 * the location or IP is missing. RefreshData prefers the values in Constants and otherwise parses
 * the strings reported by PcapController.
 */
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static Org.BouncyCastle.Math.EC.ECCurve;
using TorroFen.Common;
using System;
using OSExtension;
using System.IO;

namespace TorroFen.Views
{
    /// <summary>
    /// ConsoleWindow.xaml 的交互逻辑实现
    /// </summary>
    public partial class ConsoleWindow : Window
    {
        internal static IPAddress DefaultGateway;
        private System.Windows.Threading.DispatcherTimer timer;
        /// <summary>
        /// Wallpaper URI from the saved config; null keeps the XAML background.
        /// </summary>
        string BiZhi = GlobalCache.Config.Get("BiZhi");

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsoleWindow()
        {
            InitializeComponent();
            Global.consoleView = this;

            if (BiZhi != null)
            {
                // BiZhi must parse as an absolute URI; LocalPath turns a file URI into the disk
                // path checked below.
                string fullPath = new Uri(BiZhi).LocalPath;

                if (File.Exists(fullPath)) // 判断文件是否在给定的目录下存在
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

                    // A wallpaper that is set but missing on disk falls back to the packaged
                    // default image.
                    ImageBrush myBrush = new ImageBrush
                    {
                        ImageSource = new BitmapImage(
                            new Uri("pack://application:,,,/resources/Images/Main.jpg"))
                    };
                    this.bizhi.Background = myBrush;
                }
            }

            // Owned by the main window, this dialog stays above it and closes with it.
            this.Owner = Application.Current.MainWindow;
            CheckAndRefreshTextBoxes();
        }

        private void CheckAndRefreshTextBoxes()
        {
            // Twenty ticks of two seconds bound the retries to about 40 seconds; the timer runs
            // that long even after the data has arrived.
            int counter = 20;
            System.Windows.Threading.DispatcherTimer retryTimer = new System.Windows.Threading.DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(2)
            };

            retryTimer.Tick += (sender, e) =>
            {
                // RefreshData leaves the firewall hint in this block while the location or IP is
                // missing, so later ticks try again until both have arrived.
                if (parametersss.Text == "获取中......" || parametersss.Text == "请关闭防火墙或允许防火墙后重新加速！")
                {
                    RefreshData();
                }

                if (--counter <= 0)
                {
                    retryTimer.Stop();
                }
            };

            retryTimer.Start();
        }
        private void RefreshData()
        {
            if (Constants.DefaultLOC == null)
            {
                // Each reported string must contain a colon; the text after the first colon, up to
                // any second one, is trimmed, so "key: value" gives "value".
                string DefaultLOC = OSExtension.PcapController.DefaultLOC.Split(':')[1].Trim();
                string DefaultIP = OSExtension.PcapController.DefaultIP.Split(':')[1].Trim();
                string DefaultGatewayNFS = OSExtension.PcapController.DefaultGatewayNFS.Split(':')[1].Trim();
                this.parametersss.Text = Constants.DefaultLOC ?? DefaultLOC;
                this.parameters.Text = Constants.DefaultIP ?? DefaultIP;
                this.parameterss.Text = Constants.DefaultMask ?? DefaultGatewayNFS;
                this.parametersssss_Copy.Text = "(主)8.8.8.8(副)8.8.4.4";
                // An empty location or IP is replaced with a hint asking the user to close or
                // allow the firewall and accelerate again.
                if (string.IsNullOrEmpty(this.parametersss.Text) || string.IsNullOrEmpty(this.parameters.Text))
                {
                    this.parametersss.Text = "请关闭防火墙或允许防火墙后重新加速！";
                }

            }
            else
            {
                this.parametersss.Text = Constants.DefaultLOC;
                this.parameters.Text = Constants.DefaultIP;
                this.parameterss.Text = Constants.DefaultMask;
                this.parametersssss_Copy.Text = "(主)8.8.8.8(副)8.8.4.4";
                if (string.IsNullOrEmpty(this.parametersss.Text) || string.IsNullOrEmpty(this.parameters.Text))
                {
                    this.parametersss.Text = "请关闭防火墙或允许防火墙后重新加速！";
                }
            }

        }
        /// <summary>
        /// Close按钮的Click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
