/*
 * A type with no data, only a public parameterless constructor.
 */
namespace TorroFen.Controllers
{
    class GameFlowInfo
    {
        public GameFlowInfo() { }
    }
}
