/*
 * The store page: the games of GlobalCache.GamesList under the search box. A double-clicked game
 * goes to the main window's line chooser.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using OSExtension.ViewModels;
using TorroFen.Common;

namespace TorroFen.Pages
{
    public partial class StorePage : Page
    {
        public StorePage()
        {
            InitializeComponent();
            ShowGames(GlobalCache.GamesList);
        }

        internal void ShowGames(List<Game> games)
        {
            gameList.ItemsSource = games;
        }

        private void GameList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (gameList.SelectedItem is Game game)
            {
                Global.mainView.ChooseLine(game);
            }
        }
    }
}
