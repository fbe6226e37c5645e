/*
 * The program's shared windows and in-memory settings. MainWindow fills them at start; the pages,
 * views and controllers read and write them from there.
 */
using System.Windows;
using TorroFen.Models;
using TorroFen.Pages;
using TorroFen.Views;

namespace TorroFen
{
    internal static class Global
    {
        internal static TUNConfig.Setting Settings = null!;

        internal static MainWindow mainView = null!;

        internal static ConsoleWindow consoleView = null!;

        internal static ChooseLineView chooseView = null!;

        internal static LoadingPage loadingPage = null!;

        /// <summary>
        /// The window that holds SettingsPage while it is open.
        /// </summary>
        internal static Window Setting = null!;
    }
}
