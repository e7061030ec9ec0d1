using System.IO;
using obrefen.dgpcmncs.core.tools;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class PropertiesTests
    {
        [Fact]
        public void ServerListRoundTripKeepsOrderAndAllowsChangesWhileEnumerating()
        {
            string file = Path.Combine(TestInstall.Folder, "RMSServerList.properties");
            Properties list = new Properties();
            Assert.Throws<FileNotFoundException>(() => list.Load(file));
            list.AddProperty("DEFAULT_SERVER", "http://localhost:8090/rms/RepositoryService.asmx", true);
            list.AddProperty("Local_STATUS", "Active", true);
            list.AddProperty("Other_STATUS", "NotActive", true);
            Assert.Throws<System.ArgumentException>(() => list.AddProperty("Local_STATUS", "x", false));
            foreach (string key in list.Keys)
            {
                list.AddProperty(key, list.GetProperty(key) + "=1", true);
            }
            list.Remove("Other_STATUS");
            list.Store(file);

            Properties reread = new Properties();
            reread.ReadFile(file, 1);
            Assert.Equal(new[] { "DEFAULT_SERVER", "Local_STATUS" }, reread.Keys);
            Assert.Equal("Active=1", reread.GetProperty("Local_STATUS"));
            Assert.Null(reread.GetProperty("Other_STATUS"));
        }
    }
}
