/*
 * Event data carrying only a client identifier, which is null by default and settable within this
 * assembly.
 */
using System.Net.Sockets;
using System;

namespace TorroFen.Controllers
{
    public class ClientConnectedEventArgs : EventArgs
    {
        public ClientConnectedEventArgs()
        {
        }

        internal string ClientId { get; set; }
    }
}
