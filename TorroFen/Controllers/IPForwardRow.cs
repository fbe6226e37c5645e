/*
 * A plain holder for one route entry. Nothing here converts or checks its fields.
 */
using System.Security.Principal;

namespace TorroFen.Controllers
{
    /// <summary>
    /// Route entry holding destination, mask, gateway and interface index,
    /// modelled on the IP_FORWARDROW structure in the IP Helper API.
    /// </summary>
    public class IPForwardRow
    {
        public uint _dest;
        /// <summary>
        /// Unlike the uint fields, the mask is one byte, so it holds only values from 0 to 255.
        /// </summary>
        public byte _mask;
        public uint _gateway;
        public uint _index;
    }
}
