using System.Windows;

namespace TorroFen
{
    /// <summary>
    /// The WPF entry point; App.xaml opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
