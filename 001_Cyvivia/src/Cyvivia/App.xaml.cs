using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Cyvivia.Classes;
using Cyvivia.Classes.Controls;
using Cyvivia.Telemetry;
using Dorvoza.Voice;

namespace Cyvivia
{
    /// <summary>
    /// The application. Optional features are switched on from the command line: /oracle offers
    /// the Oracle SIM project type and /debug the browser developer tools.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The main window shows the splash page at once; the browser, telemetry and the move of old
        /// project folders run after it is drawn, and then the project list opens.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var mainWindow = new MainWindow();
            MainWindow = mainWindow;
            mainWindow.Show();
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                CefSharpSchemeHandler.InitCefSharp();
                ConsoleTelemetry.SetupTelemetry();
                Migration.Migrate();
                mainWindow.ShowProjectList();
            }));
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            ConsoleTelemetry.Flush();
            CefSharpSchemeHandler.ShutdownCefSharp();
        }

        public static bool AllowOracleMode()
        {
            return HasSwitch("/oracle");
        }

        public static bool AllowDebugMode()
        {
            return HasSwitch("/debug");
        }

        /// <summary>
        /// The Speakeasy tools are installed when the grammar compiler's model folder exists.
        /// </summary>
        public static bool SpeakeasyInstalled()
        {
            return Directory.Exists(GrammarCompiler.ModelsDirectory);
        }

        private static bool HasSwitch(string name)
        {
            return Environment.GetCommandLineArgs().Skip(1).Any(arg => string.Equals(arg, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
