using System;
using System.Threading.Tasks;

namespace TorroFen.Controllers
{
    /// <summary>
    /// One end of a message channel to a helper process, as PipeServer drives it.
    /// </summary>
    internal interface ICommunicationServer
    {
        string ServerId { get; }

        event EventHandler<ClientConnectedEventArgs> ClientConnectedEvent;

        event EventHandler<ClientDisconnectedEventArgs> ClientDisconnectedEvent;

        event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;

        void Start();

        void Stop();

        Task<TaskResult> SendMessage(string message);
    }
}
