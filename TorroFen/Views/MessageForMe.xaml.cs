/*
 * Shows an animated, screen-centred message with a link button and a dismiss button. The link
 * button opens a web page through the shell. The dismiss button records in Global.Settings that
 * the message should not be shown again, then closes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace TorroFen.Views
{
    /// <summary>
    /// MessageForMe.xaml 的交互逻辑实现
    /// </summary>
    public partial class MessageForMe : Window
    {
        [DllImport("shell32.dll")]
        public static extern void ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
        /// <summary>
        /// 构造函数
        /// </summary>
        public MessageForMe()
        {
            InitializeComponent();
            // With a 1920×1080 screen and the 260×160 XAML size, Top is 460 and Left is 830.
            this.Top = (System.Windows.SystemParameters.PrimaryScreenHeight - this.Height) / 2;
            this.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - this.Width) / 2;

            (this.First_Border.FindResource("Start") as System.Windows.Media.Animation.Storyboard).Begin(this);
        }

        /// <summary>
        /// The default constructor runs first, so centring and animation are set up before the
        /// text.
        /// </summary>
        public MessageForMe(string msg) : this()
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
            // Restores the XAML colour #1E6FFF, which is RGB 30, 111, 255.
            this.Button.Background = new SolidColorBrush(Color.FromRgb(30, 111, 255));
        }

        private void Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Global.Settings.ShowForMe = "DontShow";
            this.Close();
        }

        private void Button_MouseForMe(object sender, MouseButtonEventArgs e)
        {
            // Show command 1 opens the page in a normal window through the default handler.
            ShellExecute(IntPtr.Zero, "open", "http://203.0.113.20/forme" , "", "",1);
        }


    }
}
