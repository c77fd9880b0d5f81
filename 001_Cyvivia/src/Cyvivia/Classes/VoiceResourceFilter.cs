/*
 * Accepts a file when its path contains any of three name fragments derived from a language code.
 * For example, "ptp" gives "acmod4_2500_ptp_", "clc_ptp_cfg3" and "dict_bkg_ptp_". The code is
 * matched case-insensitively, but the fragments use lower case and the path match is
 * case-sensitive.
 */
namespace Cyvivia.Classes
{
    public class VoiceResourceFilter : IProjectResourceFilter
    {
        private readonly string _acousticModel;
        private readonly string _commonLinguisticComponent;
        private readonly string _dictionaryBackground;

        public VoiceResourceFilter(string languageCode)
        {
            // The lower-case form goes into the fragments, and the upper-case form is only used to
            // pick the branch below.
            string language = languageCode.ToLower();
            languageCode = languageCode.ToUpperInvariant();
            // Only the acoustic-model prefix differs between branches; the other two fragments
            // follow the same pattern for every code, and unlisted codes get the acmod5_4000_
            // pattern.
            if (languageCode == "PTP")
            {
                _acousticModel = "acmod4_2500_" + language + "_";
                _commonLinguisticComponent = "clc_" + language + "_cfg3";
                _dictionaryBackground = "dict_bkg_" + language + "_";
            }
            else if (languageCode == "IDI" || languageCode == "JPJ" || languageCode == "CAH")
            {
                _acousticModel = "acmod6_6000_" + language + "_";
                _commonLinguisticComponent = "clc_" + language + "_cfg3";
                _dictionaryBackground = "dict_bkg_" + language + "_";
            }
            else if (languageCode == "MNC")
            {
                _acousticModel = "acmod6_9000_" + language + "_";
                _commonLinguisticComponent = "clc_" + language + "_cfg3";
                _dictionaryBackground = "dict_bkg_" + language + "_";
            }
            else
            {
                _acousticModel = "acmod5_4000_" + language + "_";
                _commonLinguisticComponent = "clc_" + language + "_cfg3";
                _dictionaryBackground = "dict_bkg_" + language + "_";
            }
        }

        /// <summary>
        /// Contains matches anywhere in the path, so directory names as well as file names can
        /// match.
        /// </summary>
        public bool AcceptFile(string pathToFile)
        {
            if (pathToFile.Contains(_acousticModel))
            {
                return true;
            }

            if (pathToFile.Contains(_commonLinguisticComponent))
            {
                return true;
            }

            if (pathToFile.Contains(_dictionaryBackground))
            {
                return true;
            }

            return false;
        }
    }
}
