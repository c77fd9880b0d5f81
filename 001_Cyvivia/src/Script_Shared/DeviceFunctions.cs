using System;
using System.ComponentModel.Design;
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;

namespace Script_Shared
{
    /// <summary>
    /// Implementation of "Device.x" javascript functions.
    /// Used in the onscreensaver script.
    /// </summary>
    public class DeviceFunctions : ObjectInstance
    {
        /// <summary>
        /// Not read by any member shown here.
        /// </summary>
        private int MaxVolume = 255;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="engine">Javascript engine associated with these functions.</param>
        public DeviceFunctions(Jurassic.ScriptEngine engine) : base(engine)
        {
            // Registers the methods marked with JSFunction on this object so scripts can call
            // them.
            PopulateFunctions();
        }

        /// <summary>
        /// Creates an instance of the default Device class and binds it to the javascript engine
        /// with the name "Device".
        /// </summary>
        /// <param name="scriptCore">Script core whose javascript engine receives this class (so javascripts can use it)</param>
        public static void Init(ScriptCore scriptCore)
        {
            DeviceFunctions instance = new DeviceFunctions(scriptCore.ScriptEngine);
            // Scripts reach these functions under the global name Device.
            scriptCore.ScriptEngine.SetGlobalValue("Device", instance);
        }

        /// <summary>
        /// Javascript function Device.beep implementation.
        /// Generates a beeping sound with the specified pattern.
        /// </summary>
        /// <param name="nFrequency">Beep frequency in Hz.</param>
        /// <param name="nDurationMilliseconds">Duration with tonal component, expressed in ms.</param>
        /// <param name="nTrailingSilence">Duration of silence after the tonal component, expressed in ms.</param>
        /// <returns>False if unable to generate a sound (device doesn't support it, for instance).</returns>
        [JSFunction(Name = "beep")]
        public bool Beep(int nFrequency, int nDurationMilliseconds, int nTrailingSilence)
        {
            // Always reports success without producing a sound, so callers cannot detect an
            // unsupported device.
            return true;
        }

        [JSFunction(Name = "errorBeep")]
        public bool ErrorBeep(int nFrequency, int nDurationMilliseconds, int nTrailingSilence)
        {
            return true;
        }

        [JSFunction(Name = "beepPlayFile")]
        public bool BeepPlayFile(string resourceRef)
        {
            return true;
        }

        [JSFunction(Name = "sendKeys")]
        public bool SendKeys(string keys)
        {
            return true;
        }

        [JSFunction(Name = "fakeScan")]
        public bool FakeScan(string format, string data)
        {
            return true;
        }

        /// <summary>
        /// Always returns true even though nothing happens.
        /// </summary>
        [JSFunction(Name = "vibrate")]
        public bool Vibrate(int vibrateTime, string vibratePattern)
        {
            // Not implemented in console.

            return true;
        }

        [JSFunction(Name = "led")]
        public bool Led(int color, int onTime, int offTime, int repeatCount)
        {
            // Not implemented in console.

            return true;
        }

        /// <summary>
        /// Returns the volume currently applied to the browser.
        /// </summary>
        /// <returns></returns>
        private int GetVolume()
        {
            // Not implemented at Velocity Console yet.

            return 100;
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        [JSFunction(Name = "getWifiIPAddress")]
        [Obsolete("Please use Network.GetWifiIPAddress()")]
        public string GetWifiIPAddress()
        {
            // Found in Network class.

            return "";
        }

        [JSFunction(Name = "getDeviceSerial")]
        public string GetDeviceSerial()
        {
            // External to Velocity Console
            return "";
        }

        [JSFunction(Name = "getDeviceModel")]
        public string GetDeviceModel()
        {
            // Externbal to Velocity Console
            return "";
        }

        [JSFunction(Name = "getDeviceManufacturer")]      
        public string GetDeviceManufacturer()
        {
            // Externbal to Velocity Console
            return "";
        }

        [JSFunction(Name = "getSystemProperty")]
        public string GetSystemProperty(String key)
        {
            return "";
        }

        [JSFunction(Name = "readFile")]
        public string ReadFile(string path)
        {
            return "";
        }
        
        /// <summary>
        /// Sets the value of the device clipboard.
        /// </summary>
        /// <param name="value">Value to set to the clipboard.</param>
        [JSFunction(Name = "setClipboardString")]
        public void SetClipboardString(string value)
        {
        }

        /// <summary>
        /// Returns the value of the text held in the device clipboard.
        /// </summary>
        /// <returns></returns>
        [JSFunction(Name = "getClipboardString")]
        public string GetClipboardString()
        {
            // Returns null rather than an empty string, so scripts see null.
            return null;
        }
    }
}
