using System.Collections.ObjectModel;

namespace HostProfiles_Shared
{
    /// <summary>
    /// The HostProfile.EmulationType values of a TE project. Saved in profiles, so a spelling
    /// must not change.
    /// </summary>
    public static class EmulationTypes
    {
        /// <summary>
        /// The VT emulations, the ones that send a scan terminator.
        /// </summary>
        public static ReadOnlyCollection<string> VT_Modes { get; } = new ReadOnlyCollection<string>(new[] { "VT100", "VT220", "VT320", "VT420" });

        /// <summary>
        /// Every TE emulation: the VT ones, then IBM 5250 and 3270.
        /// </summary>
        public static ReadOnlyCollection<string> TETypeList { get; } = new ReadOnlyCollection<string>(new[] { "VT100", "VT220", "VT320", "VT420", "5250", "3270" });
    }
}
