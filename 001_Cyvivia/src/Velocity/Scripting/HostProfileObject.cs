/*
 * Presents an editable copy of a host profile to scripts as a HostProfile object and turns the
 * script's edits back into a profile on connect. The constructor copies the source profile, then
 * uses reflection over the CopyFields table to publish each mapped field or property under a
 * script-side name. It also flattens the first three ConnectPro slots into address and port string
 * properties. GetUpdatedHostProfile reverses both steps onto the same copy, converting script
 * values to each member's type. Connect passes that copy, or null, to the connect handler.
 */
using ClientLibrary.Scripting.Interfaces;
using Jurassic;
using Jurassic.Library;
using System;
using System.Collections.Generic;
using System.Reflection;


namespace Velocity.Scripting
{
    internal class HostProfileObject : ObjectInstance, IScriptableObject
    {
        /// <summary>
        /// Each entry maps a C# member name on HostProfile to the property name scripts see. The
        /// boolean marks entries that are not published on construction and are written back only
        /// if the script has created that property itself.
        /// </summary>
        private static readonly List<Tuple<string, string, bool>> CopyFields = new List<Tuple<string, string, bool>>
        {
            new Tuple<string, string, bool> ( "Name", "name", false),
            new Tuple<string, string, bool> ( "Address", "address", false),
            new Tuple<string, string, bool> ( "EmulationType", "emulationType", false),
            new Tuple<string, string, bool> ( "WorkstationId", "workstationId", false),
            new Tuple<string, string, bool> ( "VTAnswerBack", "answerBack", false),
            new Tuple<string, string, bool> ( "AutoLoginUser", "autoLoginUser", false),
            new Tuple<string, string, bool> ( "AutoLoginUserPrompt", "autoLoginUserPrompt", false),
            new Tuple<string, string, bool> ( "AutoLoginProgram", "autoLoginProgram", false),
            new Tuple<string, string, bool> ( "AutoLoginMenu", "autoLoginMenu", false),
            new Tuple<string, string, bool> ( "AutoLoginLibrary", "autoLoginLibrary", false),
            new Tuple<string, string, bool> ( "AutoLoginCommandPrompt", "autoLoginCommandPrompt", false),
            new Tuple<string, string, bool> ( "AutoLoginCommand", "autoLoginCommand", false),
            new Tuple<string, string, bool> ( "AutoLoginPasswordPrompt", "autoLoginPasswordPrompt", false),
            new Tuple<string, string, bool> ( "AutoLoginPasswordObfuscated", "autoLoginPassword", true),
            new Tuple<string, string, bool> ( "SSHAutoLoginUser", "sshAutoLoginUser", false),
            new Tuple<string, string, bool> ( "SSHAutoLoginPasswordObfuscated", "sshAutoLoginPassword", true),
            new Tuple<string, string, bool> ( "Port", "port", false),
            new Tuple<string, string, bool> ( "NativeMode", "nativeMode", false)
        };

        // Corresponds to HostProfiles_Shared.ConnectProSetting fields.
        private const string ConnectProAddress0FieldName = "connectProAddress0";
        private const string ConnectProPort0FieldName = "connectProPort0";
        private const string ConnectProAddress1FieldName = "connectProAddress1";
        private const string ConnectProPort1FieldName = "connectProPort1";
        private const string ConnectProAddress2FieldName = "connectProAddress2";
        private const string ConnectProPort2FieldName = "connectProPort2";

        /// <summary>
        /// This copy belongs to the object. Every GetUpdatedHostProfile call writes into it and
        /// returns this same instance, so repeated connects build on earlier edits.
        /// </summary>
        private HostProfiles_Shared.HostProfile copyHostProfile;
        /// <summary>
        /// Called by connect with the updated profile, or with null when the script passes false.
        /// </summary>
        private Action<HostProfiles_Shared.HostProfile> handleConnect;

        public string Name
        {
            get
            {
                return "HostProfile";
            }
        }

        private void GetConnectProSettingsFromHostProfile(HostProfiles_Shared.HostProfile hp)
        {
            // The list-size check keeps the index in range. Slots of type None are treated as
            // absent.
            HostProfiles_Shared.ConnectProSetting GetConnectProSetting(int index, int minimumListSize)
            {
                // If the setting is at least the expected size of the list and set to be used, return it.
                if (hp.ConnectProlist.Count >= minimumListSize
                    && hp.ConnectProlist[index].Type != HostProfiles_Shared.ConnectProType.None)
                {
                    return hp.ConnectProlist[index];
                }

                return null;
            }

            // Slot n needs a list of at least n + 1 entries. With a two-entry list, slot 2 is
            // skipped and its address and port become empty strings.
            var connectProSetting0 = GetConnectProSetting(0, 1);
            this[ConnectProAddress0FieldName] = connectProSetting0?.Address ?? string.Empty;
            // Ports are published as text: a port of 23 reaches scripts as "23", and an absent
            // slot reaches them as an empty string rather than undefined.
            this[ConnectProPort0FieldName] = connectProSetting0?.Port.ToString() ?? string.Empty;

            var connectProSetting1 = GetConnectProSetting(1, 2);
            this[ConnectProAddress1FieldName] = connectProSetting1?.Address ?? string.Empty;
            this[ConnectProPort1FieldName] = connectProSetting1?.Port.ToString() ?? string.Empty;

            var connectProSetting2 = GetConnectProSetting(2, 3);
            this[ConnectProAddress2FieldName] = connectProSetting2?.Address ?? string.Empty;
            this[ConnectProPort2FieldName] = connectProSetting2?.Port.ToString() ?? string.Empty;
        }

        private void UpdateHostProfileByConnectProSettings()
        {
            string GetPropertyValue(string fieldName)
            {
                // Returns null when the script has deleted the property; otherwise the stored
                // value is turned into text with ToString.
                return this.HasProperty(fieldName) ? this[fieldName].ToString() : null;
            }

            bool ShouldAssignParameter(string str, int index, int minimumListSize)
            {
                // Empty or missing text is never written back, so a script cannot clear an address
                // or port. Slots that are absent or of type None are left alone as well.
                return !string.IsNullOrEmpty(str)
                    && copyHostProfile.ConnectProlist.Count >= minimumListSize
                    && copyHostProfile.ConnectProlist[index].Type != HostProfiles_Shared.ConnectProType.None;
            }

            var toAddress0 = GetPropertyValue(ConnectProAddress0FieldName);
            if (ShouldAssignParameter(toAddress0, 0, 1))
            {
                copyHostProfile.ConnectProlist[0].Address = toAddress0;
            }

            var toPort0 = GetPropertyValue(ConnectProPort0FieldName);
            if (ShouldAssignParameter(toPort0, 0, 1))
            {
                // int.Parse throws if the port text is not a whole number, and that exception
                // escapes GetUpdatedHostProfile and connect.
                copyHostProfile.ConnectProlist[0].Port = int.Parse(toPort0);
            }

            var toAddress1 = GetPropertyValue(ConnectProAddress1FieldName);
            if (ShouldAssignParameter(toAddress1, 1, 2))
            {
                copyHostProfile.ConnectProlist[1].Address = toAddress1;
            }

            var toPort1 = GetPropertyValue(ConnectProPort1FieldName);
            if (ShouldAssignParameter(toPort1, 1, 2))
            {
                copyHostProfile.ConnectProlist[1].Port = int.Parse(toPort1);
            }

            var toAddress2 = GetPropertyValue(ConnectProAddress2FieldName);
            if (ShouldAssignParameter(toAddress2, 2, 3))
            {
                copyHostProfile.ConnectProlist[2].Address = toAddress2;
            }

            var toPort2 = GetPropertyValue(ConnectProPort2FieldName);
            if (ShouldAssignParameter(toPort2, 2, 3))
            {
                copyHostProfile.ConnectProlist[2].Port = int.Parse(toPort2);
            }
        }

        public HostProfileObject(IScriptCore scriptCore, HostProfiles_Shared.HostProfile hp, Action<HostProfiles_Shared.HostProfile> handleConnect) : base(scriptCore.GetScriptEngine<ScriptEngine>())
        {
            // Script edits land on this copy; this class only reads hp.
            this.copyHostProfile = new HostProfiles_Shared.HostProfile(hp);
            this.handleConnect = handleConnect;

            Type cl = typeof(HostProfiles_Shared.HostProfile);
            foreach (Tuple<string, string, bool> e in CopyFields)
            {
                if (e.Item3)
                {
                    // Flagged entries are not published, so scripts see those properties only if
                    // they create them.
                    continue;
                }

                // GetField and GetProperty without binding flags find only public members. A name
                // that matches neither is skipped without error.
                FieldInfo fi = cl.GetField(e.Item1);
                if (fi != null)
                {
                    this[e.Item2] = fi.GetValue(hp);
                }
                else
                {
                    PropertyInfo pi = cl.GetProperty(e.Item1);
                    if (pi != null)
                    {
                        this[e.Item2] = pi.GetValue(hp);
                    }
                }
            }

            GetConnectProSettingsFromHostProfile(hp);

            // Runs after the data properties are set and adds connect as a callable property.
            PopulateFunctions();
        }

        public HostProfiles_Shared.HostProfile GetUpdatedHostProfile()
        {
            Type cl = typeof(HostProfiles_Shared.HostProfile);
            foreach (Tuple<string, string, bool> e in CopyFields)
            {
                // A flagged entry is written back only once the script has created its property;
                // unflagged entries are converted and written on every call.
                if (e.Item3 && !this.HasProperty(e.Item2))
                {
                    continue;
                }
                FieldInfo fi = cl.GetField(e.Item1);
                if (fi != null)
                {
                    // TypeConverter.ConvertTo turns the script value into the member's declared
                    // type before reflection assigns it.
                    fi.SetValue(copyHostProfile, TypeConverter.ConvertTo(Engine, this[e.Item2], fi.FieldType));
                }
                else
                {
                    PropertyInfo pi = cl.GetProperty(e.Item1);
                    if (pi != null)
                    {
                        // Handle conversion issues, e.g int 0 to HostProfiles_Shared.EmulationType.
                        pi.SetValue(copyHostProfile, TypeConverter.ConvertTo(Engine, this[e.Item2], pi.PropertyType));
                    }
                }
            }

            // ConnectPro slots are applied after the mapped members, directly on the entries of
            // the copy's list.
            UpdateHostProfileByConnectProSettings();

            return copyHostProfile;
        }

        #region Public methods

        [JSFunction(Name = "connect")]
        public void Connect(bool connect)
        {
            // connect(false) hands null to the handler and skips the write-back, so the copy is
            // not touched.
            handleConnect(connect ? GetUpdatedHostProfile() : null);
        }
        #endregion
    }
}
