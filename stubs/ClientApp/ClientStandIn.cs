// Stand-in for the client app: its pipe server, which answers the console's commands and writes
// the capture files that the console imports.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CaptureReader_Shared;
using ConsoleClientComm_Shared;
using Dorvoza.Screen;
using Dorvoza.Text;

namespace ClientApp
{
    public static class ClientStandIn
    {
        public const string DefaultPipeName = "VelocityConsoleClientComm";

        /// <summary>
        /// Serves one console connection at a time until cancelled, then returns. A rapid capture
        /// gives one capture file; it and a session launch only check that the deployed profile
        /// they run exists.
        /// </summary>
        public static async Task ServeAsync(string pipeName, string storageFolder, CancellationToken cancel)
        {
            while (!cancel.IsCancellationRequested)
            {
                using var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                try
                {
                    await pipe.WaitForConnectionAsync(cancel);
                    using var reader = new StreamReader(pipe, Encoding.UTF8);
                    using var writer = new StreamWriter(pipe, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                    string line;
                    while ((line = await reader.ReadLineAsync(cancel)) != null)
                    {
                        await AnswerAsync(line, writer, storageFolder);
                    }
                }
                catch (OperationCanceledException) when (cancel.IsCancellationRequested)
                {
                    return;
                }
                catch (IOException)
                {
                    // The console went away mid-answer; wait for the next one.
                }
            }
        }

        private static async Task AnswerAsync(string line, StreamWriter writer, string storageFolder)
        {
            const string launchPrefix = "LaunchNewSession: ";
            if (line == "StartScreenCapture")
            {
                if (!File.Exists(Path.Combine(storageFolder, VelocityClientHelpers.GetRapidScreenCaptureTempHostProfileName() + ".wldep")))
                {
                    await writer.WriteLineAsync("ErrorCannotOpenFile");
                    return;
                }
                await writer.WriteLineAsync("ScreenCaptureStarted");
                string name = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                Directory.CreateDirectory(storageFolder);
                CaptureWriter.WriteScreenData(new List<IScreenData> { CapturedScreen() }, Path.Combine(storageFolder, name + ".wltsc"));
                await writer.WriteLineAsync("ScreensFileReadyToImport: " + name);
                await writer.WriteLineAsync("ScreenCaptureFinished");
            }
            else if (line.StartsWith(launchPrefix, StringComparison.Ordinal))
            {
                string profile = line.Substring(launchPrefix.Length);
                if (!File.Exists(Path.Combine(storageFolder, profile + ".wldep")))
                {
                    await writer.WriteLineAsync("ErrorCannotOpenFile");
                }
            }
        }

        private static ScreenData CapturedScreen()
        {
            const string text = "STAND-IN CAPTURE";
            var screen = new ScreenData(1, text.Length) { Name = "Stand-in screen" };
            for (int col = 0; col < text.Length; col++)
            {
                screen.SetCell(0, col, text[col].ToString(), TextAttribute.None);
            }
            return screen;
        }
    }
}
