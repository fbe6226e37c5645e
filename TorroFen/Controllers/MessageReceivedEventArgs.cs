/*
 * Carries one complete pipe message, with its trailing NULs removed, to MessageReceivedEvent
 * handlers.
 */
namespace TorroFen.Controllers;

public class MessageReceivedEventArgs : System.EventArgs
{
    public string Message { get; set; }
}
