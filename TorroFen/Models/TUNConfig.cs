/*
 * Defines TUNConfig.Setting, a flat set of internal settings values such as a game id, addresses,
 * a ping figure, mode strings and a received count. It holds data only and has no logic, so the
 * code that reads and writes it decides what each value means and how it is formatted.
 */
using TorroFen.Common;
using TorroFen.Utils;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Channels;

namespace TorroFen.Models
{
    public class TUNConfig
    {
        /// <summary>
        /// Internal, so only code in this assembly can create or read these settings.
        /// </summary>
        internal class Setting
        { 
            internal string GameId { get; set; }

            internal string Ip { get; set; }

            internal string StopTime { get; set; }

            internal string Succl { get; set; }

            internal string LocalAddreslist { get; set; }

            internal double LocalAddresping { get; set; }

            internal string CloseApp { get; set; }

            internal string HunHeMoShi { get; set; }

            internal string JinChenMoShi { get; set; }

            internal string LuYouMoShi { get; set; }

            internal string LocalAddreslisttun { get; set; }

            internal string LocalAddreslistjiedian { get; set; }

            internal string LocalAddres2 { get; set; }

            internal string JieDianMoShi { get; set; }

            internal string UI { get; set; }

            internal bool Ipv6 { get; set; }

            /// <summary>
            /// Starts as an empty string, so readers get "" rather than null until something
            /// assigns it; the other string properties start as null.
            /// </summary>
            internal string ShowForMe { get; set; } = string.Empty;

            internal bool _systemBtnKeFuExecuted;

            internal long Receivedss { get; set; }
        }
    }
}
