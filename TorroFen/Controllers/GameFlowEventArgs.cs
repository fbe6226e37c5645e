/*
 * Event data wrapping a GameFlowInfo that is fixed at construction and readable only inside this
 * assembly.
 */
namespace TorroFen.Controllers
{
    public class GameFlowEventArgs : EventArgs
    {
        internal GameFlowInfo GameFlowInfo { get; private set; }
        internal GameFlowEventArgs(GameFlowInfo info) => this.GameFlowInfo = info;
    }
}
