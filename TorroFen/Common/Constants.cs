/*
 * Addresses found while a console game is accelerated: the local address, the address chosen for
 * the console with its mask text, and the default gateway. Null until something finds them.
 */
using System.Net;

namespace TorroFen.Common
{
    internal static class Constants
    {
        internal static string? DefaultLOC;

        internal static string? DefaultIP;

        internal static string? DefaultMask;

        internal static IPAddress? DefaultGateway;
    }
}
