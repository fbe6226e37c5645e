/*
 * Adds inbound allow rules to the Windows firewall for .exe files under the application's startup
 * folder, and removes rules of the given name whose program is gone. AddRule first asks netsh
 * whether the name appears in a rule listing and stops if it does. Otherwise it walks the
 * executables, and AddRuleTcp adds one TCP and one UDP rule on the Public profile for each file
 * that lacks a match, named after the file. Exceptions in that work are discarded.
 */
namespace TorroFen.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Forms;
    using WindowsFirewallHelper;
    using WindowsFirewallHelper.FirewallRules;

    public static class Firewall
    {
        public static void AddRule(string RuleName)
        {
            if (RuleExists(RuleName)) return;
            // Returns without changes when the firewall API used here is not supported on this
            // machine.
            if (FirewallWAS.IsLocallySupported == false)
            {
                return;
            }
            try
            {
                // The rules already named RuleName serve two purposes: skipping executables that
                // have a rule, and finding rules to delete.
                List<IFirewallRule> list = FirewallManager.Instance.Rules
                    .Where(rule => rule.Name == RuleName)  // 根据名称过滤
                    .ToList();
                string[] files = System.IO.Directory.GetFiles(Application.StartupPath, "*.exe", System.IO.SearchOption.AllDirectories);

                foreach (string path in files)
                {
                    string currentRuleName = System.IO.Path.GetFileNameWithoutExtension(path);
                    // 检查是否已经存在该规则
                    if (!list.Any(rule =>
                        rule.ApplicationName?.Equals(path, StringComparison.OrdinalIgnoreCase) == true &&
                        rule.Name == currentRuleName))
                    {
                        AddRuleTcp(path, currentRuleName);
                    }
                }

                // 检查规则是否仍然需要（即ApplicationName是否仍然存在于文件列表中）
                foreach (var rule in list)
                {
                    // The folder is scanned again for each rule. A rule whose ApplicationName
                    // matches no current .exe path is removed.
                    var isValidRule = System.IO.Directory.GetFiles(Application.StartupPath, "*.exe", System.IO.SearchOption.AllDirectories).Any(path =>
                        rule.ApplicationName?.Equals(path, StringComparison.OrdinalIgnoreCase) == true);

                    if (!isValidRule)
                    {
                        // 如果规则的应用程序名称在当前目录中不存在，删除规则
                        FirewallManager.Instance.Rules.Remove(rule);
                    }
                }


            }
            catch { }
        }
        private static bool RuleExists(string ruleName)
        {
            // Double quotes are stripped so the name cannot close the quoted name= argument early.
            string safeRuleName = (ruleName ?? string.Empty).Replace("\"", string.Empty);
            using Process process = new Process();
            process.StartInfo.FileName = "netsh";
            process.StartInfo.Arguments = $"advfirewall firewall show rule name=\"{safeRuleName}\"";
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;

            process.Start();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            // The check is a plain substring search over all of netsh's output, and it uses the
            // name before quotes were stripped.
            return output.Contains(ruleName!);
        }
        private static void AddRuleTcp(string path, string RuleName)
        {
            // The check runs again for each file name, so an executable whose name is already
            // shown gets nothing. Otherwise the two rules added share one name, one rule per
            // protocol.
            if (RuleExists(RuleName)) return;
            var tcpRule = new FirewallWASRule(RuleName, path, FirewallAction.Allow, FirewallDirection.Inbound, FirewallProfiles.Public) { Protocol = FirewallProtocol.TCP };
            FirewallManager.Instance.Rules.Add(tcpRule);
            var udpRule = new FirewallWASRule(RuleName, path, FirewallAction.Allow, FirewallDirection.Inbound, FirewallProfiles.Public) { Protocol = FirewallProtocol.UDP };
            FirewallManager.Instance.Rules.Add(udpRule);
        }
    }
}
