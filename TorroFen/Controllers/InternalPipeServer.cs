/*
 * Runs one server end of a message-mode named pipe and turns its traffic into events. Start begins
 * an asynchronous wait, and the connection callback raises the connected event and starts reading.
 * Each read callback adds a chunk to a per-message Info until the pipe reports the message
 * complete, then raises the received event and starts a fresh read. A zero-byte read, or a read
 * that fails on a broken pipe, means the client has gone, so the server raises the disconnected
 * event and stops itself. SendMessage writes UTF-8 text only while a client is connected. The
 * callbacks share _isStopping and _lockingObject, so that a stop in progress suppresses further
 * connect and disconnect handling.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;

namespace TorroFen.Controllers;

/// <summary>
/// The pipe name passed in also becomes Id, which is reported as ClientId in the connect and
/// disconnect events.
/// </summary>
internal class InternalPipeServer(string pipeName, int maxNumberOfServerInstances) : ICommunicationServer
{
    #region 私有

    /// <summary>
    /// Each object creates only this one pipe instance, so maxNumberOfServerInstances limits how
    /// many servers may share the name. Message mode is what gives IsMessageComplete its meaning in
    /// EndReadCallBack.
    /// </summary>
    private readonly NamedPipeServerStream _pipeServer = new(pipeName,
        PipeDirection.InOut,
        maxNumberOfServerInstances,
        PipeTransmissionMode.Message,
        PipeOptions.Asynchronous);

    /// <summary>
    /// Stop sets this flag and nothing clears it, and Stop also disposes the pipe, so a stopped
    /// object is not restarted.
    /// </summary>
    private bool _isStopping;
    /// <summary>
    /// Bytes taken per read. A longer message arrives over several reads that are joined in
    /// Info.StringBuilder; for example, 5000 bytes come as reads of 2048, 2048 and 904.
    /// </summary>
    private const int BufferSize = 2048;

    /// <summary>
    /// Read state for one message, passed as the async state object. A new one is made per message,
    /// so text from one message never mixes into the next.
    /// </summary>
    private class Info
    {
        public readonly byte[] Buffer = new byte[BufferSize];
        public readonly StringBuilder StringBuilder = new();
    }

    #endregion

    #region 实现接口

    public void Start()
    {
        try
        {
            // Exceptions are swallowed, so if the wait cannot begin the server is simply not
            // listening.
            _pipeServer.BeginWaitForConnection(WaitForConnectionCallBack, null);
        }
        catch (Exception ex)
        {
        }
    }

    public void Stop()
    {
        // The flag is set before the pipe is torn down, so callbacks that fire during disconnect
        // and close return at their first check.
        _isStopping = true;

        try
        {
            if (_pipeServer.IsConnected)
            {
                _pipeServer.Disconnect();
            }
        }
        catch (Exception ex)
        {
        }
        finally
        {
            // Close and Dispose run even when Disconnect throws.
            _pipeServer.Close();
            _pipeServer.Dispose();
        }
    }

    public Task<TaskResult> SendMessage(string message)
    {
        // When no client is connected, the returned task completes at once with IsSuccess false.
        var task = new TaskCompletionSource<TaskResult>();
        if (_pipeServer.IsConnected)
        {
            var bytes = Encoding.UTF8.GetBytes(message);
            _pipeServer.BeginWrite(bytes, 0, bytes.Length, asyncResult =>
            {
                try
                {
                    // Exceptions from EndWriteCallBack, such as those from a broken pipe, become
                    // the task's exception instead of escaping the callback.
                    task.SetResult(EndWriteCallBack(asyncResult));
                }
                catch (Exception ex)
                {
                    task.SetException(ex);
                }
            }, null);
        }
        else
        {
            task.SetResult(new TaskResult { IsSuccess = false });
        }

        return task.Task;
    }

    public readonly string Id = pipeName;
    public string ServerId => Id;

    public event System.EventHandler<ClientConnectedEventArgs> ClientConnectedEvent;

    public event System.EventHandler<ClientDisconnectedEventArgs> ClientDisconnectedEvent;
    public event System.EventHandler<MessageReceivedEventArgs> MessageReceivedEvent;

    #endregion

    #region 私有

    /// <summary>
    /// Lets connect and disconnect handling and the second stopping check run under one lock.
    /// </summary>
    private readonly object _lockingObject = new();

    private void BeginRead(Info info)
    {
        try
        {
            _pipeServer.BeginRead(info.Buffer, 0, BufferSize, EndReadCallBack, info);
        }
        catch (Exception ex)
        {
            // A pipe that can no longer be read ends the connection, as a zero-byte read does.
            lock (_lockingObject)
            {
                if (_isStopping)
                    return;

                OnDisconnected();
                Stop();
            }
        }
    }

    private void WaitForConnectionCallBack(IAsyncResult result)
    {
        // The flag is checked once without the lock and again inside it, so a Stop that races with
        // this callback is seen in either case.
        if (_isStopping)
            return;

        lock (_lockingObject)
        {
            if (_isStopping)
                return;

            _pipeServer.EndWaitForConnection(result);

            OnConnected();

            BeginRead(new Info());
        }
    }

    private void EndReadCallBack(IAsyncResult result)
    {
        try
        {
            // EndRead returns 0 when the client has closed its end, and a broken pipe counts the
            // same; both lead to the else branch below.
            var readBytes = 0;
            try { readBytes = _pipeServer.EndRead(result); } catch (IOException) { }
            if (readBytes > 0)
            {
                var info = (Info) result.AsyncState;
                info.StringBuilder.Append(Encoding.UTF8.GetString(info.Buffer, 0, readBytes));
                if (!_pipeServer.IsMessageComplete)
                {
                    BeginRead(info);
                    return;
                }

                // Trailing NUL characters sent by the client are removed before the text is
                // delivered.
                var message = info.StringBuilder.ToString().TrimEnd('\0');

                OnMessageReceived(message);

                // A fresh Info for the next message keeps the read loop going until a zero-byte
                // read.
                BeginRead(new Info());
            }
            else
            {
                // Zero bytes means the client has disconnected.
                if (_isStopping)
                    return;

                lock (_lockingObject)
                {
                    if (_isStopping)
                        return;

                    OnDisconnected();

                    // Stop runs inside the lock and sets _isStopping, so any later callback
                    // returns at its first check.
                    Stop();
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    private void OnMessageReceived(string message)
    {
        MessageReceivedEvent?.Invoke(this, new MessageReceivedEventArgs
        {
            Message = message
        });
    }

    private TaskResult EndWriteCallBack(IAsyncResult asyncResult)
    {
        _pipeServer.EndWrite(asyncResult);
        // Flush runs after EndWrite, before success is reported to SendMessage's task.
        _pipeServer.Flush();
        return new TaskResult { IsSuccess = true };
    }

    private void OnConnected()
    {
        ClientConnectedEvent?.Invoke(this, new ClientConnectedEventArgs
        {
            ClientId = Id
        });
    }

    private void OnDisconnected()
    {
        ClientDisconnectedEvent?.Invoke(this, new ClientDisconnectedEventArgs
        {
            ClientId = Id
        });
    }

    #endregion
}
