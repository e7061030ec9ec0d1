/*
 * Drives the administration tool end to end. The new-connection wizard is clicked through its
 * home, location and finish pages, and the two files it writes are checked. A connection test
 * aimed at a port where nothing listens must report the service failure message. A second launch
 * of the tool, started while a process-ID file in the temp folder names a running process, must
 * end by itself with exit code 0.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Obrefen.CalveLor.FFAdminTool;
using Obrefen.CalveLor.SharedClientUI;
using Obrefen.CalveLor.Tests;
using Xunit;

namespace Obrefen.CalveLor.AdminTool.Tests
{
    public class AdminToolTests
    {
        [Fact]
        public void WizardAddsANotActiveConnectionForClientsAndService()
        {
            string install = TestInstall.Folder;
            // The last argument, true, replaces any RMSServer.properties already in the install's
            // rms/config folder with the one built beside the tests.
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "RMSServer.properties"), Path.Combine(install, "rms", "config", "RMSServer.properties"), true);
            using (FFAT ffat = new FFAT(null))
            using (NewRepositoryConnectionFormWizard wizard = new NewRepositoryConnectionFormWizard(ffat.reposConnPage, ffat.reposConnPage.ffatCommon))
            {
                wizard.Show();
                wizard.homeWizard.GetAcceptButton().PerformClick();
                wizard.locationWizard.Controls.Find("computerNameTextBox", true)[0].Text = "http://127.0.0.1:8700/docushare";
                wizard.locationWizard.GetAcceptButton().PerformClick();
                wizard.finishWizard.GetAcceptButton().PerformClick();
            }
            SettingsTests.AssertFileHolds(Path.Combine(install, "RMSServerList.properties"),
                "DocuShare=http://localhost:8090/RepositoryService.asmx", "DocuShare.Type=DocuShare", "DocuShare.Status=NotActive");
            SettingsTests.AssertFileHolds(Path.Combine(install, "rms", "config", "RMSConfig.xml"),
                "<DMSName>DocuShare</DMSName>", "<ActiveDMS>False</ActiveDMS>", "<ServerName>http://127.0.0.1:8700/docushare</ServerName>");
        }

        [Fact]
        public void TestConnectionReportsTheServiceFailureWhenNothingAnswers()
        {
            // Port 0 makes the system pick a free port; stopping the listener right away leaves
            // that port with nothing listening, so the test connection is refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string message;
            using (TestConnection test = new TestConnection(null, "http://127.0.0.1:" + port + "/RepositoryService.asmx", "DocuShare"))
            {
                Assert.False(test.RunTest("admin", "secret", out message));
            }
            Assert.Equal(Constants.testConnectionServerFailureMessage, message);
        }

        [Fact]
        public void ASecondStartEndsWhileAnotherToolRuns()
        {
            // The install's registry, which the started tool inherits.
            Assert.NotNull(TestInstall.Folder);
            // Arguments after the -c script become the shell's $0, so the running process's
            // command line carries FFAdminTool; sleep 60 bounds how long it lives.
            using (Process other = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"sleep 60\" FFAdminTool") { UseShellExecute = false }))
            {
                File.WriteAllText(Path.Combine(Path.GetTempPath(), "FFAdminTool.pid"), other.Id.ToString());
                using (Process second = Process.Start(new ProcessStartInfo("mono", Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "FFAdminTool.exe")) { UseShellExecute = false }))
                {
                    // Waits at most 30 seconds; a launch that keeps running is killed so the test
                    // does not hang or leave it behind.
                    bool ended = second.WaitForExit(30000);
                    if (!ended)
                    {
                        second.Kill();
                    }
                    // Both processes are ended before the assertions, so a failing assertion still
                    // leaves nothing running.
                    other.Kill();
                    Assert.True(ended);
                    Assert.Equal(0, second.ExitCode);
                }
            }
        }
    }
}
