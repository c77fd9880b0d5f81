using System;

namespace ConsoleClientComm_Shared
{
    /// <summary>
    /// Hands capture files from the pipe code to the app's screens list, which this library
    /// cannot reference: the app subscribes to FileInsertRequested at start-up.
    /// </summary>
    public static class HostShellMediator
    {
        /// <summary>
        /// Receives a capture file path, or VelocityPanel.RapidScreenCaptureVelocityConsoleFilesIdentifier.
        /// Raised on the caller's thread.
        /// </summary>
        public static event Action<string> FileInsertRequested;

        /// <summary>
        /// Does nothing while the app has not subscribed.
        /// </summary>
        public static void InsertFileIntoVelocityPanel(string path)
        {
            FileInsertRequested?.Invoke(path);
        }
    }
}
