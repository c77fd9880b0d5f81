/*
 * Registers a "Network" global for scripts. The Wi-Fi address getters return empty strings,
 * registerForEscapeSequence returns null, deregisterForEscapeSequence returns false and both
 * sendWebRequest overloads take no action. Two private helpers convert between strings and byte
 * arrays at one char per byte.
 */
using System;

using Jurassic;
using Jurassic.Library;

using Dorvoza.Script;

using log4net;

namespace Script_Shared
{
    public class NetworkFunctions : ObjectInstance
    {
        private int MaxVolume = 255;

        public NetworkFunctions(ScriptEngine engine)
            : base(engine)
        {
            this.PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            NetworkFunctions networkFunctions = new NetworkFunctions(scriptCore.ScriptEngine);
            scriptCore.ScriptEngine.SetGlobalValue("Network", networkFunctions);
        }

        [JSFunction(Name = "getWifiIPAddress")]
        public string GetWifiIPAddress()
        {
            return "";
        }

        [JSFunction(Name = "getWifiMACAddress")]
        public string GetWifiMACAddress()
        {
            return "";
        }

        /// <summary>
        /// Copies len bytes from data starting at start, widening each byte to a char, e.g. 0x41
        /// becomes 'A'; a start + len beyond the array throws IndexOutOfRangeException.
        /// </summary>
        private static String StringFromBytes(byte[] data, int start, int len)
        {
            char[] chars = new char[len];
            for (int i = 0; i < len; ++i)
            {
                chars[i] = (char)data[start + i];
            }
            return new string(chars);
        }

        private static byte[] BytesFromString(String value)
        {
            // Null yields null; otherwise each char is narrowed to its low 8 bits, so U+00E9 keeps
            // 0xE9 but U+20AC becomes 0xAC.
            if (null == value) return null;
            byte[] data = new byte[value.Length];
            for (int i = 0; i < value.Length; ++i)
            {
                data[i] = (byte)value[i];
            }
            return data;
        }

        [JSFunction(Name = "registerForEscapeSequence")]
        public ObjectInstance RegisterForEscapeSequence(String introducer, Object terminator, bool extendedParam,
                                                        FunctionInstance callback)
        {
            return null;
        }

        [JSFunction(Name = "deregisterForEscapeSequence")]
        public bool DeregisterForEscapeSequence(ObjectInstance tokenObject)
        {
            return false;
        }

        [JSFunction(Name = "sendWebRequest")]
        public void SendWebRequest(String url)
        {

        }

        /// <summary>
        /// Shares the JS name with the one-argument overload; the arguments a script passes decide
        /// which method Jurassic binds.
        /// </summary>
        [JSFunction(Name = "sendWebRequest")]
        public void SendWebRequest(String url, ObjectInstance settings)
        {

        }
    }
}
