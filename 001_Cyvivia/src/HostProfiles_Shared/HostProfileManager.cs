using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace HostProfiles_Shared
{
    /// <summary>
    /// Makes the default host profile of each project type and holds the global preferences of
    /// the open project.
    /// </summary>
    public class HostProfileManager
    {
        public HostProfileManager()
        {
            GlobalPreferences = new GlobalPreferences();
        }

        /// <summary>
        /// The Manifest.Type values of projects. The same list is returned each time, so a change
        /// to it (ProjectManager.GetNewProjectTypes removes "Oracle SIM") lasts.
        /// </summary>
        public List<string> ProjectTypes { get; } = new List<string> { "TE", "Web", "Oracle SIM", "Global" };

        public GlobalPreferences GlobalPreferences { get; private set; }

        /// <summary>
        /// Replaces GlobalPreferences with the ones that GlobalPreferences.WriteToStream wrote.
        /// </summary>
        public void ReadGlobalPreferences(Stream stream)
        {
            GlobalPreferences = (GlobalPreferences)new XmlSerializer(typeof(GlobalPreferences)).Deserialize(stream);
        }

        /// <summary>
        /// The default profile of a project type, at HostProfile.CurrentVersion with a new Guid
        /// and three unused relay slots.
        /// "Web" gets emulation "WEB", "Oracle SIM" gets "ORACLE SIM", and any other type ("TE",
        /// and "Global", whose profile is not used) gets VT220.
        /// </summary>
        public static HostProfile CreateHostProfile(string type)
        {
            string emulationType;
            switch (type)
            {
                case "Web":
                    emulationType = "WEB";
                    break;
                case "Oracle SIM":
                    emulationType = "ORACLE SIM";
                    break;
                default:
                    emulationType = "VT220";
                    break;
            }
            var profile = new HostProfile
            {
                EmulationType = emulationType,
                Guid = System.Guid.NewGuid().ToString(),
                Version = HostProfile.CurrentVersion
            };
            profile.UpdateHostProfile();
            return profile;
        }
    }
}
