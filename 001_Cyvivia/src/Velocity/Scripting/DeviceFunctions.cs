/*
 * Publishes a global Device object to scripts. Every script function returns a fixed value without
 * reading its arguments, except the clipboard setter, which does nothing. The action-style calls
 * report true, the text getters return empty strings, the clipboard getter returns null, the ID
 * getter returns a constant and the battery call reports -1. Init builds one instance per engine
 * and registers it under the same text that Name returns.
 */
using Jurassic;
using Jurassic.Library;
using System;

namespace Velocity.Scripting
{
    internal class DeviceFunctions : ObjectInstance, ClientLibrary.Scripting.Interfaces.IScriptableObject
    {
        public string Name
        {
            get
            {
                return "Device";
            }
        }
        #region Private members

        private const string ResourcesPathPrefix = "res://velocity/resources/";

        private string _velocityId;
        private int MaxVolume = 255;
        #endregion

        /// <summary>
        /// Constructs a new instance of the Device class.
        /// </summary>
        public DeviceFunctions(ScriptEngine engine) : base(engine)
        {
            // Registers the [JSFunction] methods as properties of this object, so scripts can call
            // them by their JS names.
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            DeviceFunctions deviceFunctions = new DeviceFunctions(scriptCore.GetScriptEngine<ScriptEngine>());
            // The global name here is a literal that matches the string Name returns; the two have
            // to change together.
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("Device", deviceFunctions);
        }



        /// <summary>
        /// Scripts always get true; none of the three arguments is read. The other boolean calls
        /// below follow the same pattern.
        /// </summary>
        [JSFunction(Name = "beep")]
        public bool Beep(int nFrequency, int nDurationMilliseconds, int nTrailingSilence)
        {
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

        [JSFunction(Name = "vibrate")]
        public bool Vibrate(int vibrateTime, string vibratePattern)
        {
            return true;
        }

        [JSFunction(Name = "led")]
        public bool Led(int color, int onTime, int offTime, int repeatCount)
        {
            return true;
        }

        private int GetVolume()
        {
            return 100;
        }

        //
        // DEPRECATED
        //
        [JSFunction(Name = "getWifiIPAddress"), Obsolete("Please use Network.GetWifiIPAddress()")]
        public string GetWifiIPAddress()
        {
            // The Obsolete attribute only affects C# callers. Scripts still reach this method
            // through getWifiIPAddress and receive an empty string.
            return "";
        }

        [JSFunction(Name = "getDeviceSerial")]
        public string GetDeviceSerial()
        {
            // Returns an empty string rather than null, so script code can treat the result as
            // text without a null check.
            return "";
        }

        [JSFunction(Name = "getDeviceModel")]
        public string GetDeviceModel()
        {
            return "";
        }

        [JSFunction(Name = "getDeviceManufacturer")]
        public string GetDeviceManufacturer()
        {
            return "";
        }

        [JSFunction(Name = "getSystemProperty")]
        public string GetSystemProperty(string key)
        {
            // The key is ignored; every key yields an empty string.
            return "";
        }

        [JSFunction(Name = "readFile")]
        public string ReadFile(string path)
        {
            // Returns string.Empty for every path, which is the same value the getters above
            // return.
            return string.Empty;
        }

        [JSFunction(Name = "setClipboardString")]
        public void SetClipboardString(string value)
        { }

        [JSFunction(Name = "getClipboardString")]
        public string GetClipboardString()
        {
            // Unlike the other text getters, this one returns null, so script code that tests only
            // for an empty string will not catch it.
            return null;
        }

        [JSFunction(Name = "getVelocityId")]
        public string GetVelocityId()
        {
            // Returns the same fixed text on every call.
            return "VELOCITYID";
        }

        [JSFunction(Name = "getBatteryPercent")]
        public int GetBatteryPercent()
        {
            // -1 falls outside any percentage, so scripts can tell it apart from a reading.
            return -1;
        }
    }
}
