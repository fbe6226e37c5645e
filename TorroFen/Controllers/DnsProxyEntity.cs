/*
 * A type with no members beyond a public parameterless constructor.
 */
namespace TorroFen.Controllers
{
    public class DnsProxyEntity
    {
        public DnsProxyEntity()
        { }
    }
}
