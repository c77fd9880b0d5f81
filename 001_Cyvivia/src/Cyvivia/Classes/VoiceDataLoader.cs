/*
 * Locates model files for one language in a models folder by matching file-name fragments built
 * from the lowercased language code, and returns each file as a FileInfo. Each property access
 * scans the folder again through FindEntry.
 */
using System;
using System.IO;

namespace Cyvivia.Classes
{
    public class VoiceDataLoader
    {
        private readonly string _pathToModels;
        private readonly string _languageCode;

        public VoiceDataLoader(string pathToModels, string languageCode)
        {
            _pathToModels = pathToModels;
            // Lowercased once, so the comparisons and fragments below ignore the case of the
            // caller's input. A null code throws NullReferenceException here.
            _languageCode = languageCode.ToLower();
        }

        public FileInfo GetStream(string path) => new FileInfo(path);

        public FileInfo AcousticModel
        {
            get
            {
                // The fragment prefix depends on the code. For example, PTP becomes ptp and
                // searches for acmod4_2500_ptp, while codes not listed fall to the last branch.
                if(_languageCode == "ptp")
                {
                    var fileName = FindEntry("acmod4_2500_" + _languageCode);
                    return GetStream(fileName);
                }
                else if (_languageCode == "idi" || _languageCode == "jpj" || _languageCode == "cah")
                {
                    var fileName = FindEntry("acmod6_6000_" + _languageCode);
                    return GetStream(fileName);
                }
                else if (_languageCode == "mnc")
                {
                    var fileName = FindEntry("acmod6_9000_" + _languageCode);
                    return GetStream(fileName);
                }
                else
                {
                    var fileName = FindEntry("acmod5_4000_" + _languageCode);
                    return GetStream(fileName);
                }
            }
        }

        public FileInfo CommonLinguisticComponents
        {
            get
            {
                var fileName = FindEntry("clc_" + _languageCode + "_cfg3");
                return GetStream(fileName);
            }
        }

        public FileInfo BackgroundDictionary
        {
            get
            {
                var fileName = FindEntry("dict_bkg_" + _languageCode);
                return GetStream(fileName);
            }
        }

        private string FindEntry(string search)
        {
            // Scans only the top level of the folder and returns the first path the enumeration
            // yields that contains the fragment anywhere in its full path. With no match it
            // returns null, which the FileInfo constructor in GetStream rejects with
            // ArgumentNullException.
            foreach (var file in Directory.EnumerateFiles(_pathToModels))
            {
                if (file.Contains(search))
                {
                    return file;
                }
            }

            return null;
        }
    }
}
