/*
 * Runs a capture round trip over a named pipe. A server task serves a unique pipe and storage
 * folder, and a ConsoleClientCommClient connects and sends StartScreenCapture. A blocking queue
 * collects each received message in arrival order. The test expects started, then a ready line
 * that names the capture file, then finished, and checks that the named file reads back as one
 * screen.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CaptureReader_Shared;
using ConsoleClientComm_Shared;
using ClientApp;
using Xunit;

namespace Cyvivia.Tests.ClientComm
{
    public class PipeClientTests
    {
        /// <summary>
        /// Every wait has a timeout, and the server is cancelled at the end, so a failure cannot
        /// hang the run.
        /// </summary>
        [Fact]
        public async Task ScreenCaptureGivesACaptureFileThatReadsBack()
        {
            // A GUID in the pipe name keeps repeated or parallel runs from reaching another
            // server, and the same name gives each run its own storage folder.
            string pipeName = "CyviviaTest" + Guid.NewGuid().ToString("N");
            string storage = Path.Combine(Path.GetTempPath(), pipeName);
            using var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            Task server = ClientStandIn.ServeAsync(pipeName, storage, cancel.Token);
            var client = new ConsoleClientCommClient();
            var lines = new BlockingCollection<string>();
            try
            {
                client.CreatePipe(pipeName);
                client.MsgReceived += lines.Add;
                Assert.True(client.Connect());
                Directory.CreateDirectory(storage);
                File.WriteAllText(Path.Combine(storage, VelocityClientHelpers.GetRapidScreenCaptureTempHostProfileName() + ".wldep"), "");
                client.Send("StartScreenCapture");

                // A missing message gives "(none)" after ten seconds, so the assertion fails with
                // a readable value instead of blocking.
                string NextLine() => lines.TryTake(out string line, TimeSpan.FromSeconds(10)) ? line : "(none)";
                Assert.Equal("ScreenCaptureStarted", NextLine());
                string ready = NextLine();
                Assert.StartsWith("ScreensFileReadyToImport: ", ready);
                // The ready line carries only a bare name; the storage folder and the .wltsc
                // extension are added here.
                string file = Path.Combine(storage, ready.Substring("ScreensFileReadyToImport: ".Length) + ".wltsc");
                Assert.Single(CaptureReader.ReadScreenData(file, out CaptureReader.ScreenFileError result));
                Assert.Equal(CaptureReader.ScreenFileError.ScreenFileOK, result);
                Assert.Equal("ScreenCaptureFinished", NextLine());
            }
            finally
            {
                client.Dispose();
                cancel.Cancel();
                // The wait for the server is bounded at ten seconds, and the storage folder is
                // removed only after that wait.
                await server.WaitAsync(TimeSpan.FromSeconds(10));
                if (Directory.Exists(storage))
                {
                    Directory.Delete(storage, true);
                }
            }
        }
    }
}
