/*
 * Shows an animated update prompt whose main button checks the server version. It then either
 * starts the local updater or opens a download page. Dismissing sets the same ShowForMe flag as
 * the other prompt.
 */
using TorroFen.BLL;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TorroFen.Common;

namespace TorroFen.Views
{
    /// <summary>
    /// MessageUpdate.xaml 的交互逻辑实现
    /// </summary>
    public partial class MessageUpdate : Window
    {
        [DllImport("shell32.dll")]
        public static extern void ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
        private readonly YDVersionBLL versionBLL = new YDVersionBLL();

        /// <summary>
        /// 构造函数
        /// </summary>
        public MessageUpdate()
        {
            InitializeComponent();
            // Centres using the XAML size of 260 by 160.
            this.Top = (System.Windows.SystemParameters.PrimaryScreenHeight - this.Height) / 2;
            this.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - this.Width) / 2;

            (this.First_Border.FindResource("Start") as System.Windows.Media.Animation.Storyboard).Begin(this);
        }

        public MessageUpdate(string msg) : this()
        {
            this.txtMsg.Text = msg;
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            //为Border容器设置样式
            this.Button.Background = new SolidColorBrush(Color.FromRgb(83, 145, 255));
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Button.Background = new SolidColorBrush(Color.FromRgb(30, 111, 255));
        }

        private void Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Global.Settings.ShowForMe = "DontShow";
            this.Close();
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_MouseUpdate(object sender, MouseButtonEventArgs e)
        {
            // A null result or an unchanged version leaves the click without effect and the window
            // open.
            var versionModel = versionBLL.Find("bririria");
            // Any difference counts, so a server version older than GlobalCache.V also triggers an
            // update.
            if (versionModel!=null&&GlobalCache.V!=versionModel.Version)
            {

                // Update.exe is looked up in the process working directory.
                string updateExePath = Path.Combine(Environment.CurrentDirectory, "Update.exe");
                if (!File.Exists(updateExePath))
                {
                    // Without the updater, a download page opens and the app keeps running.
                    ShellExecute( IntPtr.Zero, "open", "https://download.example/", "", "", 1);
                    return;
                }

                Process p = new Process();
                p.StartInfo.FileName = updateExePath;
                // ArgumentList quotes each item, so the download URL reaches the updater as one
                // argument after -u.
                p.StartInfo.ArgumentList.Add("-u");
                p.StartInfo.ArgumentList.Add(versionModel.DownLoadUrl);
                p.Start();
                // Shutdown follows Start at once; the updater keeps running as its own process.
                Application.Current.Shutdown();
            }
        }
    }
}
