/*
 * Stand-in for the WindowsFirewallHelper library, whose host is the Windows Firewall, which this
 * repository cannot reach. It holds only what Common/Firewall.cs calls: the rule list lives in
 * memory, and IsLocallySupported is false, since no Windows Firewall answers through it.
 */
using System.Collections.Generic;
using WindowsFirewallHelper.FirewallRules;

namespace WindowsFirewallHelper
{
    public enum FirewallAction { Block, Allow }

    public enum FirewallDirection { Inbound, Outbound }

    public enum FirewallProfiles { Domain = 1, Private = 2, Public = 4 }

    public enum FirewallProtocol { TCP, UDP }

    public interface IFirewallRule
    {
        string Name { get; }

        string ApplicationName { get; }
    }

    public static class FirewallWAS
    {
        public static bool IsLocallySupported => false;
    }

    public class FirewallManager
    {
        public static FirewallManager Instance { get; } = new FirewallManager();

        public ICollection<IFirewallRule> Rules { get; } = new List<IFirewallRule>();
    }
}

namespace WindowsFirewallHelper.FirewallRules
{
    public class FirewallWASRule : IFirewallRule
    {
        public FirewallWASRule(string name, string applicationName, FirewallAction action, FirewallDirection direction, FirewallProfiles profiles)
        {
            Name = name;
            ApplicationName = applicationName;
            Action = action;
            Direction = direction;
            Profiles = profiles;
        }

        public string Name { get; }

        public string ApplicationName { get; }

        public FirewallAction Action { get; }

        public FirewallDirection Direction { get; }

        public FirewallProfiles Profiles { get; }

        public FirewallProtocol Protocol { get; set; }
    }
}
