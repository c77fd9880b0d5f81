using System.IO;
using System.Linq;
using System.Xml.Serialization;
using HostProfiles_Shared;
using Symbology_Shared.Casio;
using Xunit;
using PointMobile = Symbology_Shared.PointMobile;

// Not Cyvivia.Tests.Scanner: a namespace of that name would hide Dorvoza's Scanner class from
// the Dorvoza tests, which name it bare.
namespace Cyvivia.Tests.ScannerSettings
{
    public class ScannerSettingsTests
    {
        [Fact]
        public void ProfileKeepsScannerSettingsOfTwoVendorsThroughXml()
        {
            var casio = new CasioScannerSettings();
            casio.CasioDecoderSettings.Code39.MaxLength = 30;
            casio.CasioWedge.GroupSeparator = GroupSeparator.GS;
            var pointMobile = new PointMobile.PointMobileScannerSettingsAll();
            pointMobile.PointMobileScannerSettings_Zebra.PointMobileDecoderSettings.UPCA.Preamble = PointMobile.Preamble.CharacterAndCountry;
            pointMobile.PointMobileScannerSettings_Honeywell.PointMobileBasic.Terminator = PointMobile.Terminators.Tab;
            var profile = new HostProfile();
            profile.ScannerSettinglist.Add(casio);
            profile.ScannerSettinglist.Add(pointMobile);

            var serializer = new XmlSerializer(typeof(HostProfile));
            var xml = new StringWriter();
            serializer.Serialize(xml, profile);
            var read = (HostProfile)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal(new[] { "Casio", "Point Mobile" }, read.ScannerSettinglist.Select(setting => setting.Vendor));
            var readCasio = (CasioScannerSettings)read.ScannerSettinglist[0];
            var readZebra = ((PointMobile.PointMobileScannerSettingsAll)read.ScannerSettinglist[1]).PointMobileScannerSettings_Zebra;
            var readHoneywell = ((PointMobile.PointMobileScannerSettingsAll)read.ScannerSettinglist[1]).PointMobileScannerSettings_Honeywell;
            Assert.Equal((30, GroupSeparator.GS, 1), (readCasio.CasioDecoderSettings.Code39.MaxLength, readCasio.CasioWedge.GroupSeparator, readCasio.CasioBasic.TriggerTimeout));
            Assert.Equal(PointMobile.Preamble.CharacterAndCountry, readZebra.PointMobileDecoderSettings.UPCA.Preamble);
            Assert.Equal(PointMobile.Terminators.Tab, readHoneywell.PointMobileBasic.Terminator);
            Assert.True(read.Equals(profile));
        }
    }
}
