using System.Collections.Generic;
using System.Linq;

namespace HostProfiles_Shared
{
    /// <summary>
    /// How a client reaches and signs on to its host. Saved with the project, so its members are
    /// public and settable.
    /// </summary>
    public class HostProfile
    {
        public HostProfile()
        {
            ConnectProlist = new List<ConnectProSetting>();
        }

        /// <summary>
        /// A copy whose ConnectPro settings are copies too, so changing it leaves the original as
        /// it was.
        /// </summary>
        public HostProfile(HostProfile other)
        {
            foreach (var property in typeof(HostProfile).GetProperties().Where(p => p.CanWrite))
            {
                property.SetValue(this, property.GetValue(other));
            }
            ConnectProlist = other.ConnectProlist.Select(s => new ConnectProSetting { Address = s.Address, Port = s.Port, Type = s.Type }).ToList();
        }

        public string Name { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }

        /// <summary>
        /// For example "TE", "WEB" or "ORACLE SIM".
        /// </summary>
        public string EmulationType { get; set; }
        public bool NativeMode { get; set; }
        public string WorkstationId { get; set; }
        public string VTAnswerBack { get; set; }
        public string AutoLoginUser { get; set; }
        public string AutoLoginUserPrompt { get; set; }
        public string AutoLoginProgram { get; set; }
        public string AutoLoginMenu { get; set; }
        public string AutoLoginLibrary { get; set; }
        public string AutoLoginCommandPrompt { get; set; }
        public string AutoLoginCommand { get; set; }
        public string AutoLoginPasswordPrompt { get; set; }
        public string AutoLoginPasswordObfuscated { get; set; }
        public string SSHAutoLoginUser { get; set; }
        public string SSHAutoLoginPasswordObfuscated { get; set; }

        /// <summary>
        /// The relay servers, in the order they are tried.
        /// </summary>
        public List<ConnectProSetting> ConnectProlist { get; set; }
    }

    /// <summary>
    /// One relay server; a Type of None leaves its slot unused.
    /// </summary>
    public class ConnectProSetting
    {
        public string Address { get; set; }
        public int Port { get; set; }
        public ConnectProType Type { get; set; }
    }
}
