/*
 * Raises an event only when it has subscribers, so a null handler is skipped instead of throwing.
 */
namespace TorroFen.Controllers
{
    static class EventExtension
    {
        internal static void SafeInvoke<T>(
            this EventHandler<T> @event,
            object sender,
            T eventArgs) where T : EventArgs =>
            @event?.Invoke(sender, eventArgs);
    }
}
