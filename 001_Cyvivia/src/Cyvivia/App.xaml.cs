using System;
using System.IO;
using System.Linq;
using System.Windows;
using Dorvoza.Voice;

namespace Cyvivia
{
    /// <summary>
    /// The application. Optional features are switched on from the command line: /oracle offers
    /// the Oracle SIM project type and /debug the browser developer tools.
    /// </summary>
    public partial class App : Application
    {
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
