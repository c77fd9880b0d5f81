using System;
using System.Net.Sockets;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Cyvivia.Classes
{
    public class HostKeyRetriever
    {
        /// <summary>
        /// Connects with placeholder credentials only to capture the host key sent during key
        /// exchange. Returns "keyname base64key", or an empty string if no key arrived.
        /// </summary>
        public static string GetHostKey(string address, int port)
        {
            string hostKey = string.Empty;

            using (SshClient client = new SshClient(address,port, "dummyPassword", "dummyPassword"))
            {
                client.ConnectionInfo.Timeout = TimeSpan.FromSeconds(20);
                EventHandler<HostKeyEventArgs> onHostKeyReceived = (sender, e) => hostKey = $"{e.HostKeyName} {Convert.ToBase64String(e.HostKey)}";
                client.HostKeyReceived += onHostKeyReceived;

                try
                {
                    client.Connect();
                }
                catch (SshAuthenticationException)
                {
                    //Expected to absorb this exception. This happens due to the dummy credentials used to connect.
                }
                catch
                {
                    //Any other exception, however, is unexpected and should remove the event handler and re-throw the exception.
                    client.HostKeyReceived -= onHostKeyReceived;
                    throw;
                }
                finally
                {
                    // Runs on every path, including after the expected authentication failure.
                    client.Disconnect();
                }
            }

            return hostKey;
        }
    }
}
