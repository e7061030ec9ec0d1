/*
 * Checks the Process Manager side of the tool. One test runs a backup, changes the user store and
 * the workflow server, then restores in a separate application domain. The restore must fail with
 * FileNotFoundException when the backup's workflow folder is missing, without bringing the user
 * store back. A full restore must undo both changes. The other tests drive the user pages: each
 * failing check gives its own message, names are unique per account kind ignoring case, and the
 * signed-in user cannot be removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Obrefen.CalveLor.Administration;
using Obrefen.CalveLor.Backup;
using Obrefen.CalveLor.FFAdminTool;
using Obrefen.CalveLor.SharedClientAPI;
using Obrefen.CalveLor.Tests;
using Obrefen.CalveLor.UserManagement;
using Xunit;

namespace Obrefen.CalveLor.AdminTool.Tests
{
    public class ProcessManagerTests
    {
        [Fact]
        public void RestoreBringsBackTheBackedUpStoresAndRestartsTheWorkflowServer()
        {
            // ServiceManager (and the workflow client) read the program's configuration file: the job
            // runs in a domain whose file names the workflow server stand-in (built beside the tests)
            // and a free port.
            string install = TestInstall.Folder;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = Path.Combine(install, "ProcessManager.config");
            // WFDBServerExe and WFDBServerPort are the appSettings this test supplies for the
            // services and the workflow client.
            File.WriteAllText(setup.ConfigurationFile, "<configuration><appSettings><add key=\"WFDBServerExe\" value=\"WFDBServer.exe\" />"
                + "<add key=\"WFDBServerPort\" value=\"" + port + "\" /></appSettings></configuration>");
            // A new domain with this setup reads ProcessManager.config as its configuration file,
            // leaving the test runner's own configuration untouched.
            AppDomain domain = AppDomain.CreateDomain("ProcessManager", null, setup);
            try
            {
                // DoCallBack takes a delegate with no captured state, so BackUpChangeAndRestore is
                // static and gets its settings from the domain's configuration file.
                domain.DoCallBack(BackUpChangeAndRestore);
            }
            finally
            {
                // Unloading in finally discards the domain even when an assertion inside it
                // throws.
                AppDomain.Unload(domain);
            }
        }

        private static void BackUpChangeAndRestore()
        {
            // A fresh GUID in "N" form (32 hex digits, no dashes) gives each run its own backup
            // folder.
            string backup = Path.Combine(Path.GetTempPath(), "calvelor-backup-" + Guid.NewGuid().ToString("N"));
            ServiceManager services = new ServiceManager();
            services.StartServices(ConfigType.CALVELOR);
            try
            {
                // Added before the backup, so the account is part of what Restore must bring back.
                UserStore.Add(AccountKind.ProcessManager, "kept", "secret", AccessLevel.Operator, "");
                new BackupOperations().Backup(backup);
                // Removing the account and creating a workflow after the backup are the two
                // changes a restore has to undo.
                UserStore.Remove(AccountKind.ProcessManager, "kept");
                WFFactory.ObtainWorkflowCollection("127.0.0.1").CreateWorkflow("after backup", "<Workflow/>");

                // With the workflow folder renamed, the backup is incomplete.
                Directory.Move(Path.Combine(backup, "workflow"), Path.Combine(backup, "moved"));
                Assert.Throws<FileNotFoundException>(() => new RestoreOperations().Restore(backup));
                // The account is still missing after the failed restore, so that restore left the
                // user store unchanged.
                Assert.Null(UserStore.Check(AccountKind.ProcessManager, "kept", "secret"));
                Directory.Move(Path.Combine(backup, "moved"), Path.Combine(backup, "workflow"));

                new RestoreOperations().Restore(backup);
                Assert.NotNull(UserStore.Check(AccountKind.ProcessManager, "kept", "secret"));
                // The workflow made after the backup is gone, so the workflow store was replaced
                // as well.
                Assert.Null(WFFactory.ObtainWorkflowCollection("127.0.0.1").GetWorkflow("after backup"));
            }
            finally
            {
                // Stopping the services and deleting the backup folder in finally keeps a failed
                // run from leaving the workflow server running or the folder behind.
                services.StopServices(ConfigType.CALVELOR);
                Directory.Delete(backup, true);
            }
        }

        [Fact]
        public void AddingAUserRefusesEachFailingCheckAndStoresAndListsAValidOne()
        {
            Assert.NotNull(TestInstall.Folder);
            // No signed-in user is given to the page.
            using (UserPage page = new UserPage(null))
            {
                // AddUser returns the message for the first check that fails and null on success;
                // each call here breaks one rule: empty name, '|' in the name, empty password,
                // mismatched confirmation.
                Assert.Equal(Constants.EmptyUserNameException, page.AddUser("", "pw", "pw", AccessLevel.Operator, ""));
                Assert.Equal(Constants.idsInvalidUsername, page.AddUser("a|b", "pw", "pw", AccessLevel.Operator, ""));
                Assert.Equal(Constants.EmptyPasswordException, page.AddUser("anna", "", "", AccessLevel.Operator, ""));
                Assert.Equal(Constants.PasswordsMismatchException, page.AddUser("anna", "pw", "px", AccessLevel.Operator, ""));
                Assert.Null(page.AddUser("anna", "pw", "pw", AccessLevel.Administrator, "room 4"));
                // "ANNA" is refused with the invalid-name message because "anna" exists and names
                // are compared ignoring case.
                Assert.Equal(Constants.idsInvalidUsername, page.AddUser("ANNA", "pw", "pw", AccessLevel.Operator, ""));
                ListView list = page.Controls.OfType<ListView>().Single();
                // SubItems[2] is the contact column, holding "room 4" for the account added above.
                Assert.Contains(list.Items.Cast<ListViewItem>(), item => item.Text == "anna" && item.SubItems[2].Text == "room 4");
                // A store that a Restore brought back is listed when the page is shown again.
                UserStore.Add(AccountKind.ProcessManager, "restored", "pw", AccessLevel.Operator, "");
                // Hiding and showing the page again makes it reload the store, which picks up the
                // account added directly through UserStore.
                page.Visible = false;
                page.Visible = true;
                Assert.Contains(list.Items.Cast<ListViewItem>(), item => item.Text == "restored");
            }
            // Read after the page is disposed, so the access level stays stored beyond the page.
            Assert.Equal(AccessLevel.Administrator, UserStore.Check(AccountKind.ProcessManager, "anna", "pw").Level);
        }

        [Fact]
        public void RemovingKeepsTheSignedInUserAndTheOtherKindsAccount()
        {
            Assert.NotNull(TestInstall.Folder);
            UserStore.Add(AccountKind.ProcessManager, "boss", "pw", AccessLevel.Administrator, "");
            UserStore.Add(AccountKind.ProcessManager, "carl", "pw", AccessLevel.Operator, "");
            using (XdlUser xdlPage = new XdlUser(null))
            {
                // The XDL page accepts "carl" even though a Process Manager "carl" exists, because
                // uniqueness is checked only within one account kind.
                Assert.Null(xdlPage.AddUser("carl", "pw", "pw", AccessLevel.Operator, ""));
            }
            // The page is built with "boss" as the signed-in user.
            using (UserPage page = new UserPage(new FFUser("boss", AccountKind.ProcessManager, AccessLevel.Administrator, "")))
            {
                // Removing the signed-in user is refused with false, while another account of the
                // same kind is removed.
                Assert.False(page.RemoveUser("boss"));
                Assert.True(page.RemoveUser("carl"));
            }
            Assert.NotNull(UserStore.Check(AccountKind.ProcessManager, "boss", "pw"));
            Assert.Null(UserStore.Check(AccountKind.ProcessManager, "carl", "pw"));
            // The XDL "carl" survives, so the removal was limited to the Process Manager kind.
            Assert.NotNull(UserStore.Check(AccountKind.Xdl, "carl", "pw"));
        }
    }
}
