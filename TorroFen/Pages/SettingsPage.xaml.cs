/*
 * The settings page reflects stored options in its controls and writes changes back. The
 * constructor reads Global.Settings and GlobalCache.Config into the checkboxes. The click handlers
 * write to the config and save it at once, or change process-wide state. Network repairs are
 * delegated to Global.mainView. Static registry helpers open a hive in the view that matches the
 * OS bitness and add or remove startup entries.
 */
using System;
using TorroFen.BLL;
using TorroFen.Common;
using TorroFen.Utils;
using OSExtension;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Win32;

namespace TorroFen.Pages
{
    /// <summary>
    /// SettingsPage.xaml 的交互逻辑
    /// </summary>
    public partial class SettingsPage : Page
    {
        public SettingsPage()
        {
            InitializeComponent();

            // Only an exact match with the stored string checks the box; any other value,
            // including null, unchecks it.
            if (Global.Settings.UI == "启动")
            {
                checkBox_UI.IsChecked = true;
            }
            else
            {
                checkBox_UI.IsChecked = false;
            }
            // The box is checked only when the value is exactly "Yes", so a missing key shows as
            // unchecked.
            if (GlobalCache.Config.Get("Ipv6AuTo") != "Yes")
            {
                checkBox_ipv6.IsChecked = false;
            }
            else
            {
                checkBox_ipv6.IsChecked = true;
            }

            // The mapping is inverted: checkBox1 is checked only when DisplayedAuto is exactly
            // "No", which is the value BtnClickTurnOn writes.
            if (GlobalCache.Config.Get("DisplayedAuto") != "No")
            {
                checkBox1.IsChecked = false;
            }
            else
            {
                checkBox1.IsChecked = true;
            }


            // As above, checkBox is checked only when NoDisplayed is exactly "No", the value
            // BtnGuanBi_Click writes.
            if (GlobalCache.Config.Get("NoDisplayed") != "No")
            {
                checkBox.IsChecked = false;
            }
            else
            {
                checkBox.IsChecked = true;
            }
        }

        /// <summary>
        /// ProcessRenderMode applies to every window in the process. This handler changes
        /// Global.Settings.UI in memory only and does not save the config.
        /// </summary>
        private void BtnUI_Click(object sender, RoutedEventArgs e)
        {
            if (checkBox_UI.IsChecked == true)
            {
                Global.Settings.UI = "启动";
                RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
                return;
            }

            Global.Settings.UI = "未启动";
            RenderOptions.ProcessRenderMode = RenderMode.Default;
        }

        private void Btnipv6_Click(object sender, RoutedEventArgs e)
        {
            // Both the persisted key and the in-memory flag are updated, so the choice applies now
            // and on the next start.
            if (checkBox_ipv6.IsChecked == true)
            {
                GlobalCache.Config.Set("Ipv6AuTo", "Yes");
                GlobalCache.Config.Save();
                Global.Settings.Ipv6 = true;
            }
            else
            {
                GlobalCache.Config.Set("Ipv6AuTo", "No");
                GlobalCache.Config.Save();
                Global.Settings.Ipv6 = false;
            }
        }

        private void BtnBreak_Click(object sender, RoutedEventArgs e)
        {
            Global.mainView.ResetHost(sender, e);
        }

        private async void BtnXiuFu_Click(object sender, RoutedEventArgs e)
        {
            Global.mainView.ResetLSP(sender, e);
        }

        /// <summary>
        /// On a 64-bit OS the 64-bit view is opened, so the path is not redirected into
        /// WOW6432Node. Any exception returns null, so callers must check for it.
        /// </summary>
        public static RegistryKey CreateKey(string path, RegistryHive registry)
        {
            try
            {
                RegistryKey retKey = (Environment.Is64BitOperatingSystem) ?
                    RegistryKey.OpenBaseKey(registry, RegistryView.Registry64)
                    : RegistryKey.OpenBaseKey(registry, RegistryView.Registry32);
                return retKey.CreateSubKey(path, true);
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// Returns null when the subkey is missing or opening it fails; the key is opened writable.
        /// </summary>
        public static RegistryKey OpenKey(string path, RegistryHive registry)
        {
            try
            {
                RegistryKey retKey = (Environment.Is64BitOperatingSystem) ?
                    RegistryKey.OpenBaseKey(registry, RegistryView.Registry64)
                    : RegistryKey.OpenBaseKey(registry, RegistryView.Registry32);
                return retKey.OpenSubKey(path, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the config flag and writes the program's path as the Run value that
        /// BtnClickTurnOff deletes.
        /// </summary>
        public void BtnClickTurnOn(object sender, RoutedEventArgs e)
        {

            GlobalCache.Config.Set("DisplayedAuto", "No");
            GlobalCache.Config.Save();
            var runKey =
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(
                    @"Software\WOW6432Node\Microsoft\Windows\CurrentVersion\Run");
            runKey.SetValue("TorroFen", Environment.ProcessPath!);
            runKey.Close();

        }


        /// <summary>
        /// The current-user entry is removed under a fixed value name; a missing value throws
        /// inside the try and is ignored. The second block is outside the try and uses the appName
        /// parameter.
        /// </summary>
        public static void RemoveStartupWithRegistry(string appName)
        {
            try
            {
                var applicationName = "TorroFen";
                var runPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
                var runPaths = OpenKey(runPath, RegistryHive.CurrentUser);
                if (runPaths == null) runPaths = CreateKey(runPath, RegistryHive.CurrentUser);
                runPaths.DeleteValue(applicationName);
                runPaths.Close();
            }
            catch
            {
            }

            using (var rk =
                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                if (rk?.GetValue(appName) != null)
                {
                    // Passing false means a missing value does not throw.
                    rk.DeleteValue(appName, false);
                    rk.Close();
                }
            }
        }

        /// <summary>
        /// Opens the 32-bit-redirected machine Run path in the default view, creating it if absent,
        /// then deletes the fixed value without throwing if it is missing.
        /// </summary>
        public void BtnClickTurnOff(object sender, RoutedEventArgs e)
        {
            GlobalCache.Config.Set("DisplayedAuto", "Yes");
            GlobalCache.Config.Save();
            var runKey =
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(
                    @"Software\WOW6432Node\Microsoft\Windows\CurrentVersion\Run");
            runKey.DeleteValue("TorroFen", false);
            runKey.Close();
        }

        private void RadioButton1_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox state alone picks the handler; the event arguments passed on are fresh
            // and carry nothing.
            if (checkBox1.IsChecked == true)
            {
                // 开机默认启动
                BtnClickTurnOn(sender, new RoutedEventArgs());
            }
            else
            {
                BtnClickTurnOff(sender, new RoutedEventArgs());
            }
        }

        private void BtnGuanBi_Click(object sender, RoutedEventArgs e)
        {
            // Writes "No", the value the constructor maps to a checked checkBox.
            GlobalCache.Config.Set("NoDisplayed", "No");
            GlobalCache.Config.Save();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Global.Setting.Close();
        }
    }
}
