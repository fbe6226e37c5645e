/*
 * Shows a plain animated message box, centred on the primary screen, whose single button closes
 * it. The Start storyboard from the border's resources begins as soon as the window is built. The
 * string constructor sets the text after that default setup.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using TorroFen.Common;

namespace TorroFen.Views
{
    /// <summary>
    /// MessageWindow.xaml 的交互逻辑实现
    /// </summary>
    public partial class MessageWindow : Window
    {
        string BiZhi = GlobalCache.Config.Get("BiZhi");

        /// <summary>
        /// 构造函数
        /// </summary>
        public MessageWindow()
        {
            InitializeComponent();
            // Centring uses the XAML size of 260 by 160 before the window is shown.
            this.Top = (System.Windows.SystemParameters.PrimaryScreenHeight - this.Height) / 2;
            this.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - this.Width) / 2;

            (this.First_Border.FindResource("Start") as System.Windows.Media.Animation.Storyboard).Begin(this);
        }

        public MessageWindow(string msg) : this()
        {
            this.txtMsg.Text = msg;
        }

        /// <summary>
        /// Hover lightens the button to RGB 83, 145, 255.
        /// </summary>
        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            //为Border容器设置样式
            this.Button.Background = new SolidColorBrush(Color.FromRgb(83, 145, 255));
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the XAML colour #1E6FFF (RGB 30, 111, 255).
            this.Button.Background = new SolidColorBrush(Color.FromRgb(30, 111, 255));
        }

        private void Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
