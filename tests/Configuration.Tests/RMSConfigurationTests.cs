/*
 * Checks that a DocuShare repository configuration survives a full round trip: it is added with
 * server, proxy and timeout settings, stored, reread by a fresh read-write configuration, made
 * active and seen by a refreshed read-only view, then deleted. Each setting is addressed by the
 * repository name joined to a setting path.
 */
using System.IO;
using Obrefen.CalveLor.Rms.Configuration;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class RMSConfigurationTests
    {
        [Fact]
        public void DocuShareConfigurationIsStoredReadBackActivatedAndDeleted()
        {
            // Reading Folder first creates the temporary install and points the registry at it, so
            // the stored files land under that folder.
            string install = TestInstall.Folder;
            IRMSConfigurationReadWrite config = RMSConfigurationReadWrite.CreateConfiguration();
            config.AddEmptyConfiguration("Docs", DMSType.DocuShare.ToString(), false);
            config["Docs" + PathToSetting.serverName] = "dshost";
            config["Docs" + PathToSetting.serverPort] = "8081";
            config["Docs" + PathToSetting.proxyAddress] = "proxyhost";
            config["Docs" + PathToSetting.proxyPort] = "3128";
            config["Docs" + PathToSetting.ioTimeout] = "60000";
            config.StoreConfiguration();
            Assert.True(File.Exists(Path.Combine(install, "rms", "config", "RMSConfigBackup.xml")));

            IRMSConfigurationReadWrite reread = RMSConfigurationReadWrite.CreateConfiguration();
            Assert.Equal(new[] { "Docs" }, reread.GetDMSNames());
            Assert.Equal("DocuShare", reread.GetDMSType("Docs"));
            Assert.Equal("dshost", reread["Docs" + PathToSetting.serverName]);
            Assert.Equal("8081", reread["Docs" + PathToSetting.serverPort]);
            Assert.Equal("proxyhost", reread["Docs" + PathToSetting.proxyAddress]);
            Assert.Equal("3128", reread["Docs" + PathToSetting.proxyPort]);
            Assert.Equal("60000", reread["Docs" + PathToSetting.ioTimeout]);

            reread.SetActiveDMS("Docs");
            reread.StoreConfiguration();
            // A separate read-only configuration shows that the active repository was stored, not
            // just held in memory.
            IRMSConfigurationReadOnly readOnly = RMSConfigurationReadOnly.CreateConfiguration();
            readOnly.UpdateRMSConfiguration();
            Assert.Equal("Docs", readOnly.GetActiveDMS());

            reread.DeleteConfiguration("Docs");
            reread.StoreConfiguration();
            Assert.False(RMSConfigurationReadWrite.CreateConfiguration().ContainsDMSConfiguration("Docs"));
            // The missing folder is never created, so storing there throws; the cast reaches the
            // overload that takes a path.
            Assert.Throws<DirectoryNotFoundException>(() => ((RMSConfigurationReadWrite)reread).StoreConfiguration(Path.Combine(install, "missing", "RMSConfig.xml")));
        }
    }
}
