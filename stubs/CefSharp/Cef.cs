// Stand-in for CefSharp (the embedded Chromium browser), which no registry serves: the process-wide
// start and stop of the browser and the settings it starts with.
using System.Collections.Generic;

namespace CefSharp
{
    /// <summary>
    /// There is no Chromium behind this stand-in: Initialize and Shutdown only keep the state.
    /// </summary>
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static void Initialize(CefSettings settings)
        {
            IsInitialized = true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    public class CefSettings
    {
        private readonly List<CefCustomScheme> _schemes = new List<CefCustomScheme>();

        public LogSeverity LogSeverity { get; set; }

        public string LogFile { get; set; }

        public void RegisterScheme(CefCustomScheme scheme)
        {
            _schemes.Add(scheme);
        }
    }

    public enum LogSeverity
    {
        Default,
        Disable
    }

    /// <summary>
    /// A URL scheme (such as "local") whose requests the factory answers.
    /// </summary>
    public class CefCustomScheme
    {
        public string SchemeName { get; set; }

        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }
}
