using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace ConsoleClientComm_Shared
{
    /// <summary>
    /// Where the client app keeps its files and how it is started. Two environment variables set
    /// it up:
    /// <list type="bullet">
    /// <item><c>CYVIVIA_CLIENT_STORAGE</c>: the client's storage folder, instead of
    /// "Cyvivia Client" under LocalApplicationData.</item>
    /// <item><c>CYVIVIA_CLIENT_PATH</c>: the client program; without it the client counts as not
    /// installed and is never launched.</item>
    /// </list>
    /// </summary>
    public static class VelocityClientHelpers
    {
        private const string StoragePathVariable = "CYVIVIA_CLIENT_STORAGE";
        private const string ClientPathVariable = "CYVIVIA_CLIENT_PATH";

        /// <summary>
        /// The process name looked for when CYVIVIA_CLIENT_PATH is not set.
        /// </summary>
        private const string DefaultProcessName = "ClientApp";

        /// <summary>
        /// The folder the console and the client exchange files in: capture files (.wltsc) and
        /// deployed host profiles (.wldep). It may not exist yet.
        /// </summary>
        public static string GetVelocityClientExternalStoragePath()
        {
            string path = Environment.GetEnvironmentVariable(StoragePathVariable);
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Cyvivia Client");
        }

        /// <summary>
        /// True when CYVIVIA_CLIENT_PATH names an existing file.
        /// </summary>
        public static bool IsVelocityClientInstalled()
        {
            string path = ClientPath();
            return path != null && File.Exists(path);
        }

        /// <summary>
        /// Looks for a process named after the client program's file (ClientApp by default).
        /// </summary>
        public static bool IsVelocityClientRunning()
        {
            string path = ClientPath();
            string name = path == null ? DefaultProcessName : Path.GetFileNameWithoutExtension(path);
            Process[] processes = Process.GetProcessesByName(name);
            foreach (Process process in processes)
            {
                process.Dispose();
            }
            return processes.Length > 0;
        }

        /// <summary>
        /// Starts the client program without waiting for its pipe to open. False when
        /// CYVIVIA_CLIENT_PATH is not set or the start fails.
        /// </summary>
        public static bool LaunchVelocityClient()
        {
            string path = ClientPath();
            if (path == null)
            {
                return false;
            }
            try
            {
                using (Process process = Process.Start(new ProcessStartInfo(path) { UseShellExecute = false }))
                {
                    return process != null;
                }
            }
            catch (Exception e) when (e is Win32Exception || e is InvalidOperationException || e is IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// The name (without ".wldep") under which the console deploys the temporary host profile
        /// of a rapid screen capture into the storage folder; the client captures with it.
        /// </summary>
        public static string GetRapidScreenCaptureTempHostProfileName()
        {
            return "RapidScreenCaptureTemp";
        }

        private static string ClientPath()
        {
            string path = Environment.GetEnvironmentVariable(ClientPathVariable);
            return string.IsNullOrEmpty(path) ? null : path;
        }
    }
}
