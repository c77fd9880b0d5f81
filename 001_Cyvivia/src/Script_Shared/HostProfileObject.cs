/*
 * Exposes a host profile to script as an object whose properties scripts read and edit, then folds
 * those edits back into a profile. The constructor copies the profile, reads each CopyFields entry
 * by reflection into a named script property and flattens up to three ConnectPro entries into
 * address and port string properties. GetUpdatedHostProfile reverses both steps into the private
 * copy, and the script-callable connect passes that copy, or null, to the delegate supplied by the
 * caller. Edits reach the copy only when GetUpdatedHostProfile runs, which connect(true) does.
 */
using Jurassic.Library;
using System;
using System.Collections.Generic;
using System.Reflection;
using HostProfiles_Shared;
using Jurassic;

namespace Script_Shared
{
    /// <summary>
    /// Javascript object class for editing host profile settings.
    /// </summary>
    public class HostProfileObject : ObjectInstance
    {
        #region Static

        /// <summary>
        /// Tuple of Profile Field Name, Javascript Property Name, IsObfuscated
        /// </summary>
        private static readonly List<Tuple<string, string, bool>> CopyFields =
            new List<Tuple<string, string, bool>>
            {
                new Tuple<string, string, bool>("Name", "name", false),
                new Tuple<string, string, bool>("Address", "address", false),
                new Tuple<string, string, bool>("EmulationType", "emulationType", false),
                new Tuple<string, string, bool>("WorkstationId", "workstationId", false),
                new Tuple<string, string, bool>("VTAnswerBack", "answerBack", false),
                new Tuple<string, string, bool>("AutoLoginUser", "autoLoginUser", false),
                new Tuple<string, string, bool>("AutoLoginUserPrompt", "autoLoginUserPrompt", false),
                new Tuple<string, string, bool>("AutoLoginProgram", "autoLoginProgram", false),
                new Tuple<string, string, bool>("AutoLoginMenu", "autoLoginMenu", false),
                new Tuple<string, string, bool>("AutoLoginLibrary", "autoLoginLibrary", false),
                new Tuple<string, string, bool>("AutoLoginCommandPrompt", "autoLoginCommandPrompt", false),
                new Tuple<string, string, bool>("AutoLoginCommand", "autoLoginCommand", false),
                new Tuple<string, string, bool>("AutoLoginPasswordPrompt", "autoLoginPasswordPrompt", false),
                new Tuple<string, string, bool>("AutoLoginPasswordObfuscated", "autoLoginPassword", true),
                new Tuple<string, string, bool>("Port", "port", false),
                new Tuple<string, string, bool>("NativeMode", "nativeMode", false)
            };

        /// <summary>
        /// These six property names are how scripts see ConnectPro; the trailing digit is the list
        /// index used by both the read and the write-back methods.
        /// </summary>
        private const string ConnectProAddress0FieldName = "connectProAddress0";
        private const string ConnectProPort0FieldName = "connectProPort0";
        private const string ConnectProAddress1FieldName = "connectProAddress1";
        private const string ConnectProPort1FieldName = "connectProPort1";
        private const string ConnectProAddress2FieldName = "connectProAddress2";
        private const string ConnectProPort2FieldName = "connectProPort2";

        #endregion

        /// <summary>
        /// Host profile copy.
        /// </summary>
        private HostProfile copyHostProfile;

        //  delegate that manages connection state for this profile
        //  in the controlling application.
        private Action<HostProfile> handleConnect;

        /// <summary>
        /// Copies ConnectPro from a host profile object.
        /// 
        /// ConnectPro is maintained differently in Velocity Console compared to WebNative.
        /// </summary>
        /// <param name="hp">Host profile.</param>
        private void GetConnectProSettingsFromHostProfile(HostProfile hp)
        {
            // minimumListSize is always index + 1 at the calls below, so the Count test keeps the
            // indexer in range. Example: with two entries, index 2 needs 3 and returns null; an
            // entry whose Type is None also returns null.
            ConnectProSetting GetConnectProSetting(int index, int minimumListSize)
            {
                if ((hp.ConnectProlist.Count < minimumListSize) || (hp.ConnectProlist[index].Type == ConnectProType.None))
                {
                    return null;
                }
                else
                {
                    return hp.ConnectProlist[index];
                }
            }
            
            //  properties contain empty string when the connect pro server address or type does not exist.
            ConnectProSetting cp = GetConnectProSetting(0, 1);
            // The null-conditional chain turns a missing entry into empty strings; the port is
            // stored as text, so a port of 23 becomes "23".
            base[ConnectProAddress0FieldName] = cp?.Address ?? string.Empty;
            base[ConnectProPort0FieldName] = cp?.Port.ToString() ?? string.Empty;

            cp = GetConnectProSetting(1, 2);
            base[ConnectProAddress1FieldName] = cp?.Address ?? string.Empty;
            base[ConnectProPort1FieldName] = cp?.Port.ToString() ?? string.Empty;

            cp = GetConnectProSetting(2, 3);
            base[ConnectProAddress2FieldName] = cp?.Address ?? string.Empty;
            base[ConnectProPort2FieldName] = cp?.Port.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Writes ConnectPro settings from this host profile object.
        /// 
        /// ConnectPro is maintained differently in Velocity Console compared to WebNative.
        /// </summary>
        private void UpdateHostProfileByConnectProSettings()
        {
            //  null when property is not defined.
            string GetPropertyValue (string fieldName)
            {
                // A property never defined on the object reads as null, which
                // ShouldAssignParameter treats like an empty string.
                if (!HasProperty(fieldName))
                {
                    return null;
                }
                return base[fieldName].ToString();
            }

            //  true when assignment used.
            bool ShouldAssignParameter(string str, int index, int minimumListSize)
            {
                // An address or port is written back only when the script left a non-empty value
                // and the copy has an active entry at that index; otherwise the copied value
                // stays, so setting a property to "" does not clear the setting.
                return
                    (!string.IsNullOrEmpty(str)) &&
                    (copyHostProfile.ConnectProlist.Count >= minimumListSize) &&
                    (copyHostProfile.ConnectProlist[index].Type != ConnectProType.None);
            }

            string connectProAddress0 = GetPropertyValue(ConnectProAddress0FieldName);
            if (ShouldAssignParameter(connectProAddress0, 0, 1))
            {
                copyHostProfile.ConnectProlist[0].Address = connectProAddress0;
            }

            string connectProPort0 = GetPropertyValue(ConnectProPort0FieldName);
            if (ShouldAssignParameter(connectProPort0, 0, 1))
            {
                // int.Parse takes the property's text form, so a non-numeric port such as "abc"
                // throws FormatException out of GetUpdatedHostProfile.
                copyHostProfile.ConnectProlist[0].Port = int.Parse(connectProPort0);
            }

            string connectProAddress1 = GetPropertyValue(ConnectProAddress1FieldName);
            if (ShouldAssignParameter(connectProAddress1, 1, 2))
            {
                copyHostProfile.ConnectProlist[1].Address = connectProAddress1;
            }

            string connectProPort1 = GetPropertyValue(ConnectProPort1FieldName);
            if (ShouldAssignParameter(connectProPort1, 1, 2))
            {
                copyHostProfile.ConnectProlist[1].Port = int.Parse(connectProPort1);
            }

            string connectProAddress2 = GetPropertyValue(ConnectProAddress2FieldName);
            if (ShouldAssignParameter(connectProAddress2, 2, 3))
            {
                copyHostProfile.ConnectProlist[2].Address = connectProAddress2;
            }

            string connectProPort2 = GetPropertyValue(ConnectProPort2FieldName);
            if (ShouldAssignParameter(connectProPort2, 2, 3))
            {
                copyHostProfile.ConnectProlist[2].Port = int.Parse(connectProPort2);
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="engine">Script engine.</param>
        /// <param name="hp">Host profile associated with this javascript object.</param>
        /// <param name="handleConnect">Action to take when connecting from javascript.</param>
        public HostProfileObject(Jurassic.ScriptEngine engine, HostProfile hp, Action<HostProfile> handleConnect) : base(engine)
        {
            // All later writes go to this copy, built from hp by the HostProfile copy constructor;
            // GetUpdatedHostProfile returns it.
            copyHostProfile = new HostProfile(hp);

            this.handleConnect = handleConnect;

            Type hpType = typeof(HostProfile);

            foreach (Tuple<string, string, bool> fs in CopyFields)
            {
                // Entries flagged true, here only the password, are not exposed to script; that
                // property exists only if a script assigns it.
                if (!fs.Item3)
                {
                    // A public field is looked up before a property of the same name; a name
                    // matching neither is skipped.
                    FieldInfo fi = hpType.GetField(fs.Item1);
                    if (fi != null)
                    {
                        base[fs.Item2] = fi.GetValue(hp);
                    }
                    else
                    {
                        PropertyInfo pi = hpType.GetProperty(fs.Item1);
                        if (pi != null)
                        {
                            base[fs.Item2] = pi.GetValue(hp);
                        }
                    }
                }
            }

            // ConnectPro properties are read from hp, while UpdateHostProfileByConnectProSettings
            // later writes into the copy's list.
            GetConnectProSettingsFromHostProfile(hp);

            // PopulateFunctions adds the JSFunction methods, here connect, alongside the data
            // properties already set.
            PopulateFunctions();
        }

        #endregion

        public HostProfile GetUpdatedHostProfile()
        {
            Type hpType = typeof(HostProfile);

            foreach (Tuple<string, string, bool> fs in CopyFields)
            {
                // Unflagged entries are always written back, even if a script deleted the
                // property; a flagged entry is written only when the script defined it, so an
                // unset password keeps the copied value.
                if (!fs.Item3 || HasProperty(fs.Item2))
                {
                    FieldInfo fi = hpType.GetField(fs.Item1);
                    if (fi != null)
                    {
                        // TypeConverter converts the script value to the member's declared type
                        // before the reflective set.
                        fi.SetValue(copyHostProfile, Jurassic.TypeConverter.ConvertTo(base.Engine, base[fs.Item2], fi.FieldType));
                    }
                    else
                    {
                        PropertyInfo pi = hpType.GetProperty(fs.Item1);
                        if (pi != null)
                        {
                            pi.SetValue(copyHostProfile, Jurassic.TypeConverter.ConvertTo(base.Engine, base[fs.Item2], pi.PropertyType));
                        }
                    }
                }
            }

            // ConnectPro is applied after the CopyFields pass, and both write into the same copy.
            UpdateHostProfileByConnectProSettings();

            // Each call returns the same instance, updated in place, so holders of an earlier
            // result see later edits.
            return copyHostProfile;
        }

        #region Javascript API
        
        /// <summary>
        /// Connection state to use for this host profile.
        /// </summary>
        /// <param name="connect">True to connect, false to disconnect.</param>
        [JSFunction(Name = "connect")]
        public void Connect(bool connect)
        {
            // connect(false) hands null to the delegate, while connect(true) first folds in all
            // script edits; an exception from that step, such as a bad port, is thrown before the
            // delegate is called.
            handleConnect(connect ? GetUpdatedHostProfile() : null);
        }

        #endregion
    }
}
