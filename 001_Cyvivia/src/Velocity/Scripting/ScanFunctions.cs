/*
 * Registers a Scanner script object that passes each call on to an IScanFunctions implementation
 * and can report each call by name to an optional callback. Init builds the object and sets it as
 * the global "Scanner". Every function forwards first and then notifies, except scanTerminator,
 * which notifies before deciding whether to forward.
 */
using System;
using Jurassic;
using Jurassic.Library;

using ClientLibrary.Scripting.Interfaces;

namespace Velocity.Scripting
{
    internal class ScanFunctions : ObjectInstance, IScriptableObject
    {
        public string Name { get { return "Scanner"; } }

        private readonly IScanFunctions _scanFunctions;

        /// <summary>
        /// Optional listener told the script-facing name of each function called, such as
        /// "Scanner.enable". When null, no notification is made.
        /// </summary>
        private Action<string> _apiCalled = null;

        internal ScanFunctions(IScriptCore scriptCore, IScanFunctions scanFunctions, Action<string> apiCalled = null) : base(scriptCore.GetScriptEngine<ScriptEngine>()) 
        {
            _scanFunctions = scanFunctions;
            _apiCalled = apiCalled;
            PopulateFunctions();
        }

        public static void Init(IScriptCore scriptCore, IScanFunctions scanFunctions, Action<string> apiCalled = null)
        {
            ScanFunctions scannerFunctions = new ScanFunctions(scriptCore, scanFunctions, apiCalled);
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("Scanner", scannerFunctions);
        }

        [JSFunction(Name = "enable")]
        public bool Enable(bool switcher)
        {            
            _scanFunctions.Enable(switcher);
            // The listener is started through BeginInvoke with no completion callback, so the
            // script does not wait for it. The function still always returns true.
            _apiCalled?.BeginInvoke("Scanner.enable", null, null);
            return true;
        }        

        [JSFunction(Name = "switchScanner")]
        public bool SwitchScanner(string scannerName)
        {            
            _scanFunctions.SwitchScanner(scannerName);
            _apiCalled?.BeginInvoke("Scanner.switchScanner", null, null);
            return true;
        }        

        [JSFunction(Name = "toggleLaser")]
        public bool ToggleLaser(bool switcher)
        {            
            _scanFunctions.ToggleLaser(switcher);
            _apiCalled?.BeginInvoke("Scanner.toggleLaser", null, null);
            return true;
        }        

        [JSFunction(Name = "enableSymbology")]
        public bool EnableSymbology(string symbology, bool toggleFlag)
        {                    
            _scanFunctions.EnableSymbology(symbology, toggleFlag);
            _apiCalled?.BeginInvoke("Scanner.enableSymbology", null, null);
            return true;
        }        

        /// <summary>
        /// Turns a terminator name into a key macro before forwarding it. Matching is exact and
        /// case-sensitive. For example, "AutoTabAndEnter" becomes "{TAB}{ENTER}" and "NoAuto"
        /// becomes an empty string.
        /// </summary>
        [JSFunction(Name = "scanTerminator")]
        public bool ScanTerminator(string value)
        {
            string terminator = null;
            switch(value) 
            {
                case "AutoTab":
                    terminator = "{TAB}";
                break;
                case "AutoEnter":
                    terminator = "{ENTER}";
                break;
                case "AutoTabAndEnter":
                    terminator = "{TAB}{ENTER}";
                break;
                case "AutoEnterAndTab":
                    terminator = "{ENTER}{TAB}";
                break;
                case "NoAuto":
                    terminator = "";
                break;                
            }               
            
            // The listener is notified even when the name is unknown.
            _apiCalled?.BeginInvoke("Scanner.scanTerminator", null, null);
            
            // An unknown or null name leaves terminator null, so nothing is forwarded and false is
            // returned. "NoAuto" yields an empty string, which is not null, so it is forwarded and
            // returns true.
            if (terminator != null) 
            {
                _scanFunctions.ScanTerminator(terminator);
                return true;
            }
            return false;
        }        
    }
}
