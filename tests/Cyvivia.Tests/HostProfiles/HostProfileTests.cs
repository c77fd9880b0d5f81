/*
 * Checks host profiles and global preferences: an XML round trip of a profile with each sub-object
 * edited, the upgrade of old or partly filled profiles, equality that ignores the Guid, password
 * storage in the preferences file, and the state reported for private-key text in several PEM
 * forms.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using HostProfiles_Shared;
using Xunit;

namespace Cyvivia.Tests.HostProfiles
{
    public class HostProfileTests
    {
        /// <summary>
        /// Sets fields in each sub-object away from their defaults, so the round trip can show that
        /// each one is written and read back.
        /// </summary>
        private static HostProfile EditedProfile()
        {
            var profile = HostProfileManager.CreateHostProfile("TE");
            profile.Name = "Dock";
            // Replaces the first of the relay slots the new profile already has; the round trip
            // still reads back three.
            profile.ConnectProlist[0] = new ConnectProSetting { Address = "relay", Port = 4430, Type = ConnectProType.V4x, UseSslTlsEncryption = true };
            profile.SSHPublicKeys.Add(new HostProfile.SshPublicKeyDetail { Name = "host", Key = "ssh-ed25519 AAAA" });
            profile.Voice.VoiceRecognitionLanguage = "FRF";
            profile.Printing.Parity = "odd";
            profile.WebEmulationParameters.ConnectTimeout = 90;
            profile.WebEmulationParameters.ClearCookies = true;
            profile.RetryWorkstationId = true;
            profile.VTRows = 25;
            profile.ScreenRotation = ScreenRotation.Dynamic;
            profile.ToggleKeyboardVisibilityKey = "1B";
            // A short byte array is Base64-encoded to give the certificate list one entry to
            // compare.
            profile.Certificates.Add(Convert.ToBase64String(new byte[] { 0x30, 0x03, 0x02, 0x01, 0x05 }));
            profile.SSHPrivateKeyPassphraseObfuscated = "phrase";
            profile.AutoLoginPasswordObfuscated = "login";
            profile.SSHAutoLoginPassword = "tunnel";
            return profile;
        }

        [Fact]
        public void ProfileSurvivesXmlRoundTripWithItsSubObjects()
        {
            var profile = EditedProfile();
            var serializer = new XmlSerializer(typeof(HostProfile));
            var xml = new StringWriter();
            serializer.Serialize(xml, profile);

            var read = (HostProfile)serializer.Deserialize(new StringReader(xml.ToString()));

            // Equals ignores the Guid, as the default-profile test shows, so the Guid is compared
            // separately.
            Assert.True(read.Equals(profile));
            Assert.Equal(profile.Guid, read.Guid);
            Assert.Equal((3, "relay", true), (read.ConnectProlist.Count, read.ConnectProlist[0].Address, read.ConnectProlist[0].UseSslTlsEncryption));
            Assert.Equal(("FRF", "odd", 90), (read.Voice.VoiceRecognitionLanguage, read.Printing.Parity, read.WebEmulationParameters.ConnectTimeout));
            Assert.Equal((ScreenRotation.Dynamic, true, "phrase", "login", "tunnel"), (read.ScreenRotation, read.WebEmulationParameters.ClearCookies, read.SSHPrivateKeyPassphraseObfuscated, read.AutoLoginPasswordObfuscated, read.SSHAutoLoginPasswordObfuscated));
            Assert.Equal(profile.Certificates, read.Certificates);
        }

        [Fact]
        public void ProfileReadWithOneRelaySlotIsPaddedToThree()
        {
            // An older file with only one relay slot and no Guid element.
            const string file = "<HostProfile><Version>11</Version><ConnectProlist><ConnectProSetting><Address>relay</Address><Port>4430</Port><Type>V3x</Type></ConnectProSetting></ConnectProlist></HostProfile>";

            var read = (HostProfile)new XmlSerializer(typeof(HostProfile)).Deserialize(new StringReader(file));
            // The three slots are asserted after the upgrade call, which fills the missing ones
            // with slots of type None.
            read.UpdateHostProfile();

            Assert.Equal(3, read.ConnectProlist.Count);
            Assert.Equal(("relay", ConnectProType.V3x), (read.ConnectProlist[0].Address, read.ConnectProlist[0].Type));
            Assert.All(read.ConnectProlist.Skip(1), slot => Assert.Equal(ConnectProType.None, slot.Type));
        }

        [Fact]
        public void DefaultProfilesOfATypeAreEqualThoughTheirGuidsDiffer()
        {
            var first = HostProfileManager.CreateHostProfile("Web");
            var second = HostProfileManager.CreateHostProfile("Web");

            Assert.NotEqual(first.Guid, second.Guid);
            // Two profiles of one type start with the same settings and so are equal, while a TE
            // profile differs from a Web one.
            Assert.True(first.Equals(second));
            Assert.False(first.Equals(HostProfileManager.CreateHostProfile("TE")));
        }

        [Fact]
        public void UpdateBringsAnOldProfileToTheCurrentVersionWithAGuid()
        {
            var old = new HostProfile { Version = 7 };
            var current = HostProfileManager.CreateHostProfile("TE");
            var guid = current.Guid;

            old.UpdateHostProfile();
            current.UpdateHostProfile();

            Assert.Equal(HostProfile.CurrentVersion, old.Version);
            Assert.False(string.IsNullOrEmpty(old.Guid));
            // The upgrade keeps an existing Guid and gives the old profile one where it had none.
            Assert.Equal(guid, current.Guid);
        }

        [Fact]
        public void GlobalPreferencesKeepAChangedPasswordThroughTheirFile()
        {
            var manager = new HostProfileManager();
            manager.GlobalPreferences.ConfigPassword.Set("s3cret");
            manager.GlobalPreferences.MaximumSessions = 2;
            var file = new MemoryStream();
            manager.GlobalPreferences.WriteToStream(file);
            // The reset comes before the read so the read's effect can be seen: after the reset
            // the config password matches system again.
            manager.GlobalPreferences.RestoreDefaults();
            Assert.True(manager.GlobalPreferences.ConfigPassword.Matches("system"));

            file.Position = 0;
            manager.ReadGlobalPreferences(file);

            Assert.True(manager.GlobalPreferences.ConfigPassword.Matches("s3cret"));
            Assert.False(manager.GlobalPreferences.ConfigPassword.Matches("system"));
            Assert.True(manager.GlobalPreferences.ExitPassword.Matches(""));
            Assert.Equal(2, manager.GlobalPreferences.MaximumSessions);
            // The written file holds no UTF-8 text of the plain password.
            Assert.DoesNotContain("s3cret", Encoding.UTF8.GetString(file.ToArray()));
        }

        private static string Pem(string label, string body, string headers = "")
        {
            // Wraps a body in PEM armor with CRLF line ends; optional headers go before the body
            // and must end with their own line breaks.
            return $"-----BEGIN {label}-----\r\n{headers}{body}\r\n-----END {label}-----\r\n";
        }

        private static string OpenSshBody(string cipher)
        {
            // Builds the start of an OpenSSH key: the magic text with its trailing zero byte, then
            // the cipher name as a four-byte big-endian length and its bytes; only the low byte of
            // the length is filled, so names must be under 256 characters.
            var bytes = Encoding.ASCII.GetBytes("openssh-key-v1\0").Concat(new byte[] { 0, 0, 0, (byte)cipher.Length }).Concat(Encoding.ASCII.GetBytes(cipher)).ToArray();
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// The expected states: no cipher is OK, a cipher needs a passphrase, the RSA form with
        /// encryption headers lacks one, the bare PRIVATE KEY label is not supported and a
        /// CERTIFICATE is invalid.
        /// </summary>
        [Theory]
        [InlineData("OPENSSH PRIVATE KEY", "none", "", null, SshPrivateKey.PrivateKeyStates.OK)]
        [InlineData("OPENSSH PRIVATE KEY", "aes256-ctr", "", null, SshPrivateKey.PrivateKeyStates.MissingPassphrase)]
        [InlineData("OPENSSH PRIVATE KEY", "aes256-ctr", "", "pass", SshPrivateKey.PrivateKeyStates.OK)]
        [InlineData("RSA PRIVATE KEY", "none", "Proc-Type: 4,ENCRYPTED\r\nDEK-Info: AES-128-CBC,00\r\n\r\n", null, SshPrivateKey.PrivateKeyStates.MissingPassphrase)]
        [InlineData("PRIVATE KEY", "none", "", null, SshPrivateKey.PrivateKeyStates.PrivateKeyNotSupported)]
        [InlineData("CERTIFICATE", "none", "", null, SshPrivateKey.PrivateKeyStates.PrivateKeyInvalid)]
        public void PrivateKeyStateFollowsTheKeyText(string label, string cipher, string headers, string passphrase, SshPrivateKey.PrivateKeyStates expected)
        {
            string key = Pem(label, OpenSshBody(cipher), headers);

            Assert.Equal(expected, HostProfileUtils.IsValidPrivateKey(ref key, passphrase));
            // The key is passed by ref and comes back without carriage returns.
            Assert.DoesNotContain("\r", key);
        }

        [Fact]
        public void OpenSshKeyWithABrokenBodyIsInvalid()
        {
            // A body without the OpenSSH magic text is reported invalid.
            string key = Pem("OPENSSH PRIVATE KEY", Convert.ToBase64String(Encoding.ASCII.GetBytes("not a key")));

            Assert.Equal(SshPrivateKey.PrivateKeyStates.PrivateKeyInvalid, HostProfileUtils.IsValidPrivateKey(ref key, null));
        }
    }
}
