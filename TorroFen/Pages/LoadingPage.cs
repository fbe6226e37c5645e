/*
 * Prepares the app before the store page opens and hands off to it. The constructor loads the
 * server, game and ad lists into GlobalCache and starts caching their images in the background. It
 * then starts a timer that fires once. On that tick, InitThread starts on a background thread to
 * write the embedded helper executables, databases and driver files to disk and to add firewall
 * rules. The main window is then navigated to the store page without waiting for that thread.
 * GlobalCache is the shared state, and the page registers itself in Global.loadingPage.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TorroFen.BLL;
using TorroFen.Common;
using TorroFen.Utils;
using OSExtension.ViewModels;



namespace TorroFen.Pages
{
    /// <summary>
    /// LoadingPage.xaml
    /// </summary>
    public partial class LoadingPage
    {
        [DllImport("shell32.dll")]
        private static extern void ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters,
           string lpDirectory, int nShowCmd);

        readonly UserBLL userBLL = new UserBLL();
        readonly AdvertisingBLL advBLL = new AdvertisingBLL();
        readonly GameBLL gameBLL = new GameBLL();
        readonly DispatcherTimer Advtimer = new DispatcherTimer();
        readonly YDVersionBLL versionBLL = new YDVersionBLL();
        readonly AnnouncementBLL amBLL = new AnnouncementBLL();
        readonly ShadowsocksRBLL ssrBLL = new ShadowsocksRBLL();
        readonly SettingsBLL settingBLL = new SettingsBLL();
        /// <summary>
        /// One-shot startup timer: its tick handler stops it, so the one-second interval is the
        /// only pause before the store page opens.
        /// </summary>
        readonly System.Windows.Threading.DispatcherTimer _dispatcherTimer = new System.Windows.Threading.DispatcherTimer();

        internal LoadingPage()
        {
            InitializeComponent();

            // The background image is set only when the stored path differs from this sentinel
            // string; any other value must be a well-formed URI or the Uri constructor throws.
            if (GlobalCache.CurrentSetting.LoginViewImg != "无")
            {
                var sendImgBrush = new ImageBrush(new BitmapImage(new
                    Uri(GlobalCache.CurrentSetting.LoginViewImg)));
                bdImg.Background = sendImgBrush;
            }

            Global.loadingPage = this;
            // The three FindAll calls run one after another on the UI thread.
            var lists = new
            {
                SSRList = ssrBLL.FindAll(),
                GamesList = gameBLL.FindAll(),
                AdvList = advBLL.FindAll()
            };

            GlobalCache.SSRList = lists.SSRList;
            GlobalCache.GamesList = lists.GamesList;

            // An empty ad list leaves the previous GlobalCache.Advertising untouched, so
            // CheckResources then walks whatever ads were already there.
            if (lists.AdvList.Count != 0)
            {
                GlobalCache.Advertising = lists.AdvList;
            }

            // CheckResources is async void, so the constructor resumes after its first await;
            // image downloads overlap the timer and navigation, and nothing here catches their
            // exceptions.
            CheckResources();
            bdImg.DataContext = GlobalCache.CurrentSetting;

            _dispatcherTimer.Tick += _dispatcherTimer_Tick;
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
            _dispatcherTimer.Start();
        }

        private void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            progressBar1.IsIndeterminate = false;

            // IsBackground lets the process exit without waiting for the extraction to finish.
            var thread = new Thread(InitThread)
            {
                IsBackground =true
            };
            thread.Start();
            // Navigation happens right after the thread starts, so the store page can open before
            // the extracted files exist.
            if (Application.Current.MainWindow != null)
            {
                ((MainWindow)Application.Current.MainWindow).MainFrame.Navigate(new Uri("Pages/StorePage.xaml",
                    UriKind.RelativeOrAbsolute));
            }
            
            _dispatcherTimer.Stop();
            progressBar1.Visibility = Visibility.Collapsed;
        }

        async void CheckResources()
        {
            // The cache folder is resolved against the current working directory, which is not
            // necessarily the executable's folder.
            var image = Environment.CurrentDirectory + "\\gameImg";
            
            if (!Directory.Exists(image)) Directory.CreateDirectory(image);
            foreach (var item in GlobalCache.Advertising)
            {
                // Ad images are cached as "Adv" + SerialCode + ".webp"; for example, SerialCode 12
                // maps to gameImg\Adv12.webp. An existing file is reused and never refreshed.
                if (File.Exists(image + "\\" + ("Adv" + item.SerialCode) + ".webp"))
                {
                    item.ImageUrl_ = image + "\\" + ("Adv" + item.SerialCode) + ".webp";
                }
                else
                {
                    await Task.Run(() =>
                    {
                        // The local path is assigned before the download completes, so bindings
                        // can point at a file that is still missing. Awaiting inside the loop
                        // makes the downloads run one at a time.
                        item.ImageUrl_ = image + "\\" + ("Adv" + item.SerialCode) + ".webp";
                        NetHelper.DownloadImage(item.ImageUrl, image + "\\" + ("Adv" + item.SerialCode) + ".webp");
                    });
                }
            }

            foreach (var item in GlobalCache.GamesList)
            {
                if (File.Exists(image + "\\" + item.SerialCode + ".webp"))
                {
                    item.GameImageUrl_ = image+ "\\" + item.SerialCode + ".webp";
                }
                else
                {
                    await Task.Run(() =>
                    {
                        item.GameImageUrl_ = image+ "\\" + item.SerialCode + ".webp";
                        // Unlike ads, the game URL is built by appending the serial code and
                        // ".webp" to GameImageUrl; for example, a base ending in "/img/" with
                        // SerialCode 7 downloads ".../img/7.webp" to gameImg\7.webp.
                        NetHelper.DownloadImage(item.GameImageUrl + item.SerialCode + ".webp", image + "\\" + item.SerialCode + ".webp");
                    });
                }

            }
        }
        internal async void InitThread()
        {
            // ExtractResFile logs its own failures and goes on; any other failure, such as a folder
            // that cannot be created, skips the rest and is logged by the catch.
            try
            {
                var curr = Environment.CurrentDirectory + "\\";

                Directory.CreateDirectory(FileUtil.gwdirver);
                Directory.CreateDirectory(FileUtil.log);
                Directory.CreateDirectory(FileUtil.bin64);
                Directory.CreateDirectory(FileUtil.bin86);
                Directory.CreateDirectory(FileUtil.proxy);
                Directory.CreateDirectory(FileUtil.i386);
                Directory.CreateDirectory(FileUtil.amd64);
                Directory.CreateDirectory(FileUtil.xpi386);
                Directory.CreateDirectory(FileUtil.xpamd64);

                // The database is written only when absent, so an existing data.db survives
                // restarts; the files below have no existence check and are extracted on every
                // start.
                if (!File.Exists(curr + "data.db"))
                {
                    FileUtil.ExtractResFile("TorroFen.bin.data.db", curr + "data.db");
                }

                FileUtil.ExtractResFile("TorroFen.bin.npcap.exe",
                    curr + "npcap.exe");
                FileUtil.ExtractResFile("TorroFen.bin.BririRiaHttp.exe",
                    curr + "BririRiaHttp.exe");

                FileUtil.ExtractResFile("TorroFen.bin.switchsocks.exe",
                    curr + "switchsocks.exe");
                FileUtil.ExtractResFile("TorroFen.bin.BririRiaAcc.Console.exe",
                    curr + "BririRiaAcc.Console.exe");
                FileUtil.ExtractResFile("TorroFen.bin.gwds.exe",
                    curr + "gwds.exe");
                FileUtil.ExtractResFile("TorroFen.bin.BririRiaProxy.exe",
                    curr + "BririRiaProxy.exe");
                FileUtil.ExtractResFile("TorroFen.bin.BririRiaAcc.tuntap.exe",
                    curr + "BririRiaAcc.tuntap.exe");
                FileUtil.ExtractResFile("TorroFen.bin.BririRiaNewProxy.exe",
                    curr + "BririRiaNewProxy.exe");



                // Four driver variants are written under the same name mxwfp.sys, each into its
                // own FileUtil folder, so the folder alone tells them apart.
                FileUtil.ExtractResFile("TorroFen.wfp.mxwfpxp.sys",
                    $"{FileUtil.xpamd64}mxwfp.sys");
                FileUtil.ExtractResFile("TorroFen.wfp.mxwfp32xp.sys",
                    $"{FileUtil.xpi386}mxwfp.sys");
                FileUtil.ExtractResFile("TorroFen.wfp.mxwfp.sys",
                    $"{FileUtil.amd64}mxwfp.sys");
                FileUtil.ExtractResFile("TorroFen.wfp.mxwfp32.sys",
                    $"{FileUtil.i386}mxwfp.sys");

                FileUtil.ExtractResFile("TorroFen.wfp.nfsrvapi.dll",
                    curr + "nfsrvapi.dll");

                FileUtil.ExtractResFile("TorroFen.wfp.nfapi.dll",
                    curr + "nfapi.dll");
                // The same nfapi.dll resource is written twice, once next to the executables and
                // once into the proxy folder.
                FileUtil.ExtractResFile("TorroFen.wfp.nfapi.dll",
                    FileUtil.proxy + "nfapi.dll");
                FileUtil.ExtractResFile("TorroFen.wfp.nfapinet.dll",
                    FileUtil.proxy + "nfapinet.dll");
                FileUtil.ExtractResFile("TorroFen.tun.wintun.dll",
                    curr + "wintun.dll");
                FileUtil.ExtractResFile("TorroFen.tun.routewrapper.dll",
                    curr + "routewrapper.dll");
                //驱动方案
                FileUtil.ExtractResFile("TorroFen.wfp.gwfilter.sys",
                    FileUtil.bin64 + "gwfilter.sys");
                FileUtil.ExtractResFile("TorroFen.wfp.gwfilter32.sys",
                    FileUtil.bin86 + "gwfilter.sys");

                // The firewall rules are added on a separate task whose result is discarded;
                // exceptions there are not seen by the surrounding try.
                _=Task.Run(() =>
                {

                    Firewall.AddRule("switchsocks");
                    Firewall.AddRule("BririRiaAcc.Console");
                    Firewall.AddRule("npcap");
                    Firewall.AddRule("BririRiaProxy");
                    Firewall.AddRule("BririRiaNewProxy");
                    Firewall.AddRule("BririRiaHttp");
                    Firewall.AddRule("BririRiaAcc.tuntap");
                    Firewall.AddRule("TorroFen");

 
                });

            }
            catch (Exception ex)
            {
                LogHelper.Error($"InitThread: {ex.Message}");
            }
        }
    }
}
