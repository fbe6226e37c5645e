using System.Linq;

namespace TorroFen.Common
{
    internal static class Search
    {
        /// <summary>
        /// Fills the line chooser's district list with the rows of GlobalCache.GamesList that
        /// belong to the current game.
        /// </summary>
        internal static void BtnDistrict_Click()
        {
            Global.chooseView.QFlist.Clear();
            Global.chooseView.QFlist.AddRange(GlobalCache.GamesList.Where(x => x.GameName == GlobalCache.CurrentGames.GameName));
        }
    }
}
