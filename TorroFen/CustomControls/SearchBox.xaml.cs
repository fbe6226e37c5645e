/*
 * Code-behind for a search text box whose key-up event runs a game search through Global.mainView.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Channels;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace TorroFen.CustomControls
{
    /// <summary>
    /// Interaction logic for SearchBox.xaml
    /// </summary>
    public partial class SearchBox : UserControl
    {
        public SearchBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on every key release, so each keystroke can start a new search while earlier ones
        /// may still be running.
        /// </summary>
        private async void BtnSearchMain_Click(object sender, RoutedEventArgs e)
        {
            TextBox txtContent = sender as TextBox;
            Regex regex = new Regex("^[A-Za-z0-9]*$");

            var context = txtContent.Text.Trim();

            var iskeyword = regex.IsMatch(context);
            // Only short plain alphanumeric text is skipped: "" and "a" do nothing, while "ab" or
            // a single non-Latin character such as "é" still searches.
            if (iskeyword == true && context.Length <= 1) { return; }
            await Global.mainView.SearchGameByGameNameAsync(context);
        }
        private void Nav_AllGames_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
