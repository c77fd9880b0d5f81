/*
 * Registers a "Scanner" global whose functions forward to the host's IScanFunctions, which Init
 * must receive. Each forwarding call reports true once the host call returns, so the boolean tells
 * the script only that no exception occurred. scanTerminator translates a mode name into a key
 * macro before forwarding.
 */
using System;
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;
using ClientLibrary.Scripting.Interfaces;

namespace Script_Shared
{
    public class ScanFunctions : ObjectInstance
    {
        private readonly IScanFunctions _scanFunctions;

        public ScanFunctions(ScriptEngine engine, IScanFunctions scanFunctions)
            : base(engine)
        {
            _scanFunctions = scanFunctions;
            this.PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore, IScanFunctions scanFunctions)
        {
            ScanFunctions scanner = new ScanFunctions(scriptCore.ScriptEngine, scanFunctions);
            scriptCore.ScriptEngine.SetGlobalValue("Scanner", scanner);
        }

        [JSFunction(Name = "enable")]
        public bool Enable(bool switcher)
        {
            // Any exception from the host passes straight through to the caller.
            _scanFunctions.Enable(switcher);
            return true;
        }

        [JSFunction(Name = "switchScanner")]
        public bool SwitchScanner(string scannerName)
        {
            _scanFunctions.SwitchScanner(scannerName);
            return true;
        }

        [JSFunction(Name = "toggleLaser")]
        public bool ToggleLaser(bool switcher)
        {
            _scanFunctions.ToggleLaser(switcher);
            return true;
        }

        [JSFunction(Name = "enableSymbology")]
        public bool EnableSymbology(string symbology, bool toggleFlag)
        {
            _scanFunctions.EnableSymbology(symbology, toggleFlag);
            return true;
        }

        [JSFunction(Name = "scanTerminator")]
        public bool ScanTerminator(String value)
        {
            String jsParam = null;
            // Names match case-sensitively. E.g. "AutoTabAndEnter" sends {TAB}{ENTER} and "NoAuto"
            // sends an empty macro, while "autoenter" or null match no case, leave jsParam null
            // and return false without calling the host.
            switch (value)
            {
                case "AutoTab":
                    jsParam = "{TAB}";
                    break;
                case "AutoEnter":
                    jsParam = "{ENTER}";
                    break;
                case "AutoTabAndEnter":
                    jsParam = "{TAB}{ENTER}";
                    break;
                case "AutoEnterAndTab":
                    jsParam = "{ENTER}{TAB}";
                    break;
                case "NoAuto":
                    jsParam = "";
                    break;
            }

            // Null, not empty, marks an unknown name, which keeps "NoAuto" distinct from a
            // rejected value.
            if (null != jsParam)
            {
                _scanFunctions.ScanTerminator(jsParam);
                return true;
            }
            return false;
        }
    }
}
