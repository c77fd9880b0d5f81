// Stand-in for the client app: the separate program that answers the console on its named pipe.
using System;
using System.Threading;
using System.Threading.Tasks;
using ConsoleClientComm_Shared;

namespace ClientApp
{
    public static class Program
    {
        /// <summary>
        /// Usage: ClientApp [pipe name]. Serves until Ctrl+C; the storage folder comes from
        /// VelocityClientHelpers, so CYVIVIA_CLIENT_STORAGE moves it.
        /// </summary>
        public static async Task Main(string[] args)
        {
            string pipeName = args.Length > 0 ? args[0] : ClientStandIn.DefaultPipeName;
            string storageFolder = VelocityClientHelpers.GetVelocityClientExternalStoragePath();
            using var cancel = new CancellationTokenSource();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                cancel.Cancel();
            };
            Console.WriteLine($"Serving pipe {pipeName}, storage folder {storageFolder}");
            await ClientStandIn.ServeAsync(pipeName, storageFolder, cancel.Token);
        }
    }
}
