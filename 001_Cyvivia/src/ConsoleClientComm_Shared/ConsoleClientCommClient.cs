using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;

namespace ConsoleClientComm_Shared
{
    /// <summary>
    /// The console's end of the named pipe to the client app. Messages both ways are single UTF-8
    /// text lines ending in '\n'. After a connection is lost, Connect opens a new one on the same
    /// pipe name.
    /// </summary>
    public class ConsoleClientCommClient : IDisposable
    {
        private const int ConnectTimeoutMs = 2000;
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly object _lock = new object();
        private string _pipeName;
        private NamedPipeClientStream _pipe;
        private StreamWriter _writer;
        private bool _disposed;

        /// <summary>
        /// One call per line received, on a pool thread, never on the UI thread.
        /// </summary>
        public event Action<string> MsgReceived;

        /// <summary>
        /// Raised on a pool thread when the server closes the connection, but not after Dispose.
        /// </summary>
        public event Action Disconnected;

        /// <summary>
        /// Sets the name of the pipe to connect to (on the local machine); nothing is opened yet.
        /// </summary>
        public void CreatePipe(string pipeName)
        {
            _pipeName = pipeName;
        }

        /// <summary>
        /// Connects unless already connected and starts reading lines. False when no server
        /// accepts within 2 seconds, or after Dispose.
        /// </summary>
        public bool Connect()
        {
            NamedPipeClientStream pipe;
            lock (_lock)
            {
                if (_disposed)
                {
                    return false;
                }
                if (_pipe != null)
                {
                    return true;
                }
                pipe = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            }
            try
            {
                pipe.Connect(ConnectTimeoutMs);
            }
            catch (Exception e) when (e is TimeoutException || e is IOException)
            {
                pipe.Dispose();
                return false;
            }
            lock (_lock)
            {
                if (_disposed)
                {
                    pipe.Dispose();
                    return false;
                }
                _pipe = pipe;
                _writer = new StreamWriter(pipe, Utf8) { NewLine = "\n", AutoFlush = true };
            }
            Task.Run(() => ReadLinesAsync(pipe));
            return true;
        }

        /// <summary>
        /// Sends one line. Does nothing when not connected; a connection the server has closed is
        /// reported by Disconnected rather than by an exception here.
        /// </summary>
        public void Send(string message)
        {
            lock (_lock)
            {
                try
                {
                    _writer?.WriteLine(message);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Closes the connection. May be called from a MsgReceived handler; lines already read but
        /// not yet raised are dropped.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                _disposed = true;
                Close();
            }
        }

        private async Task ReadLinesAsync(NamedPipeClientStream pipe)
        {
            var reader = new StreamReader(pipe, Utf8);
            try
            {
                string line;
                while ((line = await reader.ReadLineAsync().ConfigureAwait(false)) != null && IsCurrent(pipe))
                {
                    MsgReceived?.Invoke(line);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            bool lost;
            lock (_lock)
            {
                lost = _pipe == pipe && !_disposed;
                if (lost)
                {
                    Close();
                }
            }
            if (lost)
            {
                Disconnected?.Invoke();
            }
        }

        private bool IsCurrent(NamedPipeClientStream pipe)
        {
            lock (_lock)
            {
                return _pipe == pipe && !_disposed;
            }
        }

        /// <summary>
        /// Call with _lock held.
        /// </summary>
        private void Close()
        {
            _pipe?.Dispose();
            _pipe = null;
            _writer = null;
        }
    }
}
