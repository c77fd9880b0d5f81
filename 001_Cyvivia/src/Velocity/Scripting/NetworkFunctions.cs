/*
 * Gives scripts a global "Network" object whose methods cover Wi-Fi details, raw data,
 * escape-sequence registration, inactivity and web requests. Init builds the object and registers
 * it with the engine. Two private helpers convert between bytes and strings at one char per byte.
 */
using Jurassic;
using Jurassic.Library;
using System;
using ClientLibrary.Scripting.Interfaces;

namespace Velocity.Scripting
{
    internal class NetworkFunctions : ObjectInstance, IScriptableObject
    {
        public string Name => "Network";
        private int MaxVolume = 255;

        public NetworkFunctions(ScriptEngine engine) : base(engine)
        {
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            var networkFunctions = new NetworkFunctions(scriptCore.GetScriptEngine<ScriptEngine>());
            scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue("Network", networkFunctions);
        }

        [JSFunction(Name = "getWifiIPAddress")]
        public string GetWifiIPAddress()
        {
            return "";
        }

        [JSFunction(Name = "getWifiRssi")]
        public int GetWifiRssi()
        {
            return 0;
        }

        [JSFunction(Name = "getWifiMACAddress")]
        public string GetWifiMACAddress()
        {
            return "";
        }

        /// <summary>
        /// Maps each byte to the char with the same code. For example, bytes 0x41 and 0xE9 become
        /// "Aé". The range from start to start + len must lie inside data, or indexing throws.
        /// </summary>
        private static String StringFromBytes(byte[] data, int start, int len)
        {
            char[] sb = new char[len];

            for (int i = 0; i < len; ++i)
            {
                sb[i] = (char)data[start + i];
            }
            return new String(sb);
        }

        private static byte[] BytesFromString(String value)
        {
            if (value == null)
            {
                return null;
            }
            byte[] bytes = new byte[value.Length];
            for (int i = 0; i < value.Length; ++i)
            {
                bytes[i] = (byte)value[i];
            }

            return bytes;
        }

        [JSFunction(Name = "registerForEscapeSequence")]
        public ObjectInstance RegisterForEscapeSequence(string introducer, object terminator, bool extendedParam, FunctionInstance callback)
        {
            return null;
        }

        [JSFunction(Name = "sendRawData")]
        public void SendRawData(string data)
        { }

        [JSFunction(Name = "connectionInactivity")]
        public int ConnectionInactivity()
        {
            return -1;
        }

        [JSFunction(Name = "deregisterForEscapeSequence")]
        public bool DeregisterForEscapeSequence(ObjectInstance tokenObject)
        {
            return false;
        }

        /// <summary>
        /// Both overloads share the script name "sendWebRequest", so a script can call it with a
        /// URL alone or with a URL and a settings object.
        /// </summary>
        [JSFunction(Name = "sendWebRequest")]
        public void SendWebRequest(string url)
        {

        }

        [JSFunction(Name = "sendWebRequest")]
        public void SendWebRequest(string url, ObjectInstance settings)
        {

        }


    }
}
