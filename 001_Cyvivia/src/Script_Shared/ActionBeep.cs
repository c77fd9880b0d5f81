using HostProfiles_Shared;

namespace Script_Shared
{
    /// <summary>
    /// IActionScript implementation for returning beep event script code.
    /// </summary>
    public class ActionBeep : IActionScript
    {
        /// <summary>
        /// The beep event is raised first; the device beep plays only if no script handler marked
        /// the event as handled.
        /// </summary>
        public string Build()
        {
            // Device.beep takes frequency, tone duration and trailing silence, here 1000 Hz, 100
            // ms and 75 ms.
            return @"
(function()  
{
  var event = {type:'4'};
  WLEvent.trigger('Beep', event);
  if(!event.eventHandled) 
    {
        Device.beep(1000, 100, 75);
    }
})();";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning error beep event script code.
    /// </summary>
    public class ActionErrorBeep : IActionScript
    {
        public string Build()
        {
            // Same flow as the normal beep, but the event type differs so handlers can tell an
            // error beep apart.
            return @"
(function()  
{
  var event = {type:'2'};
  WLEvent.trigger('Beep', event);
  if(!event.eventHandled) 
    {
        Device.errorBeep(1000, 100, 75);
    }
})();";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_SCAN_ENABLE event script code.
    /// </summary>
    public class ActionScanEnable : IActionScript
    {
        public string Build()
        {
            // Returns script text only; the scanner changes state when the caller runs it.
            return "Scanner.enable(true);";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_SCAN_DISABLE event script code.
    /// </summary>
    public class ActionScanDisable : IActionScript
    {
        public string Build()
        {
            return "Scanner.enable(false);";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning unknown action script code.
    /// </summary>
    public class ActionUnknown : IActionScript
    {
        public string Build()
        {
            // Built for IDA-prefixed labels the parser does not recognise.
            return "Logger.warning(\"Unknown Action\");";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_SESSION_DISCONNECT event script code.
    /// </summary>
    public class ActionSessionDisconnect : IActionScript
    {
        public string Build()
        {
            return "Session.disconnect();";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_SESSION_DISCONNECT_PROMOT event script code.
    /// </summary>
    public class ActionSessionDisconnectPrompt : IActionScript
    {
        /// <summary>
        /// Returns an empty script, so running it does nothing.
        /// </summary>
        public string Build()
        {
            //Not implemented
            return "";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_HOME_ENABLE event script code.
    /// </summary>
    public class ActionHomeEnable : IActionScript
    {
        public string Build()
        {
            // The value is passed as the string 'true', not a boolean.
            return "Settings.set('homeEnabled', 'true');";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_HOME_DISABLE event script code.
    /// </summary>
    public class ActionHomeDisable : IActionScript
    {
        public string Build()
        {
            return "Settings.set('homeEnabled', 'false');";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_FORWARD_ENABLE event script code.
    /// </summary>
    public class ActionForwardEnable : IActionScript
    {
        public string Build()
        {
            return "Settings.set('forwardEnabled', 'true');";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_FORWARD_DISABLE event script code.
    /// </summary>
    public class ActionForwardDisable : IActionScript
    {
        public string Build()
        {
            return "Settings.set('forwardEnabled', 'false');";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_BACK_ENABLE event script code.
    /// </summary>
    public class ActionBackEnable : IActionScript
    {
        public string Build()
        {
            return "Settings.set('backEnabled', 'true');";
        }
    }

    /// <summary>
    /// IActionScript implementation for returning IDA_BACK_DISABLE event script code.
    /// </summary>
    public class ActionBackDisable : IActionScript
    {
        public string Build()
        {
            return "Settings.set('backEnabled', 'false');";
        }
    }
}
