/*
 * The named-pipe server that a helper process connects to, under the id passed to it on its
 * command line. It fronts one InternalPipeServer on a pipe of that name: its events are that
 * server's events, and a message for a client goes out only when the client id is that pipe's.
 */
using System;
using System.Threading.Tasks;
using TorroFen.Controllers;

namespace TorroFen.JsonModel
{
    public class PipeServer
    {
        private readonly ICommunicationServer _server;

        public PipeServer(string serverId)
        {
            _server = new InternalPipeServer(serverId, 1);
        }

        public string ServerId => _server.ServerId;

        public event EventHandler<ClientConnectedEventArgs> ClientConnectedEvent
        {
            add => _server.ClientConnectedEvent += value;
            remove => _server.ClientConnectedEvent -= value;
        }

        public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnectedEvent
        {
            add => _server.ClientDisconnectedEvent += value;
            remove => _server.ClientDisconnectedEvent -= value;
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceivedEvent
        {
            add => _server.MessageReceivedEvent += value;
            remove => _server.MessageReceivedEvent -= value;
        }

        public void Start()
        {
            _server.Start();
        }

        public void Stop()
        {
            _server.Stop();
        }

        public Task<TaskResult> SendMessage(string clientId, string message)
        {
            return clientId == _server.ServerId ? _server.SendMessage(message) : Task.FromResult(new TaskResult { IsSuccess = false });
        }
    }
}
