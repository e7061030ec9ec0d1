/*
 * Drives the settings screens and checks what they store. The conversion page writes one "checked"
 * registry value per format and reads them back. The DocuShare, WebDAV and SharePoint dialogs are
 * checked against the connection files, where a connection is first stored the way the wizard's
 * last page stores it. The authentication server page applies its server under the Process Manager
 * configuration. Dialogs opened with ShowDialog are answered by AnswerModal, whose timer runs
 * inside the modal loop while the clicking call is still blocked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Obrefen.CalveLor.FFAdminTool;
using Obrefen.CalveLor.Tests;
using Xunit;

namespace Obrefen.CalveLor.AdminTool.Tests
{
    /// <summary>
    /// The connection settings dialogs, the authentication server page and the conversion settings.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Ends with a backslash so a setting's subkey name can be appended directly.
        /// </summary>
        private const string ConversionKey = @"SOFTWARE\Obrefen\Documents On Demand\CurrentVersion\OnDemandConversion\";

        [Fact]
        public void ConversionChoicesAreStoredAsTheServiceReadsThemAndShownAgain()
        {
            // The value is discarded; the property is read only so that its getter runs before the
            // page is built.
            _ = TestInstall.Folder;
            using (Form host = new Form())
            {
                // Hosting the page in a shown form creates its controls and runs its load
                // handling, as the live tool would.
                ConversionSettings page = new ConversionSettings(null);
                host.Controls.Add(page);
                host.Show();
                // All lists a control's direct CheckBox children first and then those of each
                // child in turn, so the indexes here follow that order.
                CheckBox[] boxes = All<CheckBox>(page);
                Assert.DoesNotContain(boxes, box => box.Checked);
                boxes[0].Checked = true;
                boxes[2].Checked = true;
                Click(page, "btnApply");
            }
            // Box 0 maps to "Printable PDF Setting", box 1 to "Viewable PDF Setting" and box 2 to
            // "JPEG Thumbnail Setting", each stored as the integer 1 or 0.
            Assert.Equal(1, (int)Registry.LocalMachine.OpenSubKey(ConversionKey + "Printable PDF Setting").GetValue("checked"));
            Assert.Equal(0, (int)Registry.LocalMachine.OpenSubKey(ConversionKey + "Viewable PDF Setting").GetValue("checked"));
            Assert.Equal(1, (int)Registry.LocalMachine.OpenSubKey(ConversionKey + "JPEG Thumbnail Setting").GetValue("checked"));
            // A new page that is never shown already reads back {true, false, true}, so its
            // constructor loads the stored choices.
            Assert.Equal(new[] { true, false, true }, All<CheckBox>(new ConversionSettings(null)).Select(box => box.Checked));
        }

        [Fact]
        public void DocuShareDialogFromSettingsShowsAndStoresTheServerSettings()
        {
            string install = TestInstall.Folder;
            string address = null, timeout = null;
            using (FFAT ffat = new FFAT(null))
            {
                ffat.Show();
                Store(ffat.reposConnPage, "Ds1", FFAdminToolCommon.DMSType.DocuShare, FFAdminToolCommon.DMSLocation.Remote, "http://127.0.0.1:8711");
                ((ListView)Find(ffat.reposConnPage, "repositoryConnectionsListView")).Items.Cast<ListViewItem>().First(item => item.Text == "Ds1").Selected = true;
                // The settings button opens its dialog modally; the answer reads the shown values,
                // sets a 45000 timeout and a proxy, then presses OK inside the modal loop.
                AnswerModal(() => Click(ffat.reposConnPage, "SettingsServerURLButton"), dialog =>
                {
                    address = Find(dialog, "connectionStringTextBox").Text;
                    timeout = Find(dialog, "timeoutTextBox").Text;
                    Find(dialog, "timeoutTextBox").Text = "45000";
                    Find(dialog, "proxyAddressTextBox").Text = "proxy.example.com";
                    Find(dialog, "proxyPortTextBox").Text = "3128";
                    Click(dialog, "okButton");
                });
                // The main form is enabled again once the modal dialog has closed.
                Assert.True(ffat.Enabled);
            }
            Assert.Equal("http://127.0.0.1:8711", address);
            // A connection with no timeout of its own shows Constants.defaultIOTimeout.
            Assert.Equal(Constants.defaultIOTimeout, timeout);
            AssertFileHolds(Path.Combine(install, "rms", "config", "RMSConfig.xml"),
                "<ProxyAddress>proxy.example.com</ProxyAddress>", "<ProxyPort>3128</ProxyPort>", "<IOTimeout>45000</IOTimeout>");
        }

        [Fact]
        public void WebDAVDialogRefusesABadProxyAddressWithTheProxyMessage()
        {
            string install = TestInstall.Folder;
            using (FFAT ffat = new FFAT(null))
            {
                Store(ffat.reposConnPage, "Wd1", FFAdminToolCommon.DMSType.WebDav, FFAdminToolCommon.DMSLocation.Remote, "http://127.0.0.1:8712");
                using (WebDAVSettings dialog = new WebDAVSettings(ffat.reposConnPage, "Wd1", FFAdminToolCommon.DMSLocation.Remote, "NotActive"))
                {
                    dialog.Show();
                    // Spaces and '!' make this proxy address invalid.
                    Find(dialog, "proxyAddressTextBox").Text = "bad proxy!";
                    // OK opens a message box captioned with the invalid-proxy caption, which
                    // AnswerModal closes.
                    Assert.Equal(Constants.invalidProxyAddressCaption, AnswerModal(() => Click(dialog, "okButton")));
                    // The dialog stays open after the refusal, and RMSConfig.xml is left without
                    // the bad value.
                    Assert.True(dialog.Visible);
                }
            }
            Assert.DoesNotContain("bad proxy!", File.ReadAllText(Path.Combine(install, "rms", "config", "RMSConfig.xml")));
        }

        [Fact]
        public void SharePointRenamedByTestKeepsLocationAndStatusOnOk()
        {
            string install = TestInstall.Folder;
            using (FFAT ffat = new FFAT(null))
            {
                Store(ffat.reposConnPage, "Sp1", FFAdminToolCommon.DMSType.SharePoint, FFAdminToolCommon.DMSLocation.Local, "http://127.0.0.1:8713/sites/docs", FFAdminToolCommon.DMSStatus.Active);
                using (SharePointSettings dialog = new SharePointSettings(ffat.reposConnPage, "Sp1", FFAdminToolCommon.DMSLocation.Local, "Active"))
                {
                    dialog.Show();
                    Assert.Equal("http://127.0.0.1:8713/sites/docs", Find(dialog, "connectionStringOrComputerNameTextBox").Text);
                    // Renames "Sp1" to "Sp2" before the connection test.
                    Find(dialog, "repositoryNameTextBox").Text = "Sp2";
                    // The test connection button opens a modal window captioned "Test Connection",
                    // closed by the default answer.
                    Assert.Equal("Test Connection", AnswerModal(() => ((Button)Find(dialog, "testConnectionButton")).PerformClick()));
                    Click(dialog, "OKSPButton");
                    Assert.False(dialog.Visible);
                }
            }
            // The entry now under "Sp2" keeps the Local location and Active status it was stored
            // with.
            AssertFileHolds(Path.Combine(install, "RMSServerList.properties"), "Sp2.Location=Local", "Sp2.Status=Active");
        }

        [Fact]
        public void ProcessManagerConfigurationAppliesTheAuthenticationServer()
        {
            string install = TestInstall.Folder;
            using (RegistryKey installation = Registry.LocalMachine.CreateSubKey(@"Software\Obrefen\Documents On Demand\CurrentVersion\Installation"))
            {
                // ConfigurationEnum set to ProcMan makes the tool run as a Process Manager
                // configuration, which this test needs for the authentication server page.
                installation.SetValue("ConfigurationEnum", (int)ConfigurationType.ProcMan);
            }
            try
            {
                using (FFAT ffat = new FFAT(null))
                {
                    ffat.Show();
                    Control page = Find(ffat, "RepositoryAuthenticationServerPage");
                    ((TabControl)page.Parent.Parent).SelectedTab = (TabPage)page.Parent;
                    ((CheckBox)Find(page, "checkBox1")).Checked = true;
                    Find(page, "textBox1").Text = "127.0.0.1";
                    Click(page, "button1");
                }
            }
            finally
            {
                // Removed in finally so later tests do not run under the Process Manager
                // configuration.
                Registry.LocalMachine.OpenSubKey(@"Software\Obrefen\Documents On Demand\CurrentVersion\Installation", true).DeleteValue("ConfigurationEnum");
            }
            AssertFileHolds(Path.Combine(install, "rms", "config", "RMSConfig.xml"),
                "AuthenticationServer=\"127.0.0.1\" UsingAuthenticationServer=\"True\"");
        }

        /// <summary>
        /// A new connection, stored as the wizard's last page stores it.
        /// </summary>
        private static void Store(RepositoryConnectionsPage page, string name, FFAdminToolCommon.DMSType type, FFAdminToolCommon.DMSLocation location, string address,
            FFAdminToolCommon.DMSStatus status = FFAdminToolCommon.DMSStatus.NotActive)
        {
            FFAdminToolCommon.ConnectorConfigurationInformation information = new FFAdminToolCommon.ConnectorConfigurationInformation();
            information.dmsName = name;
            information.dmsType = type;
            information.dmsLocation = location;
            information.status = status;
            information.computerNameOrIPAddress = address;
            // With both flags true the connection goes into the client list file and the server's
            // RMSConfig.xml.
            information.writeServerConfiguration = true;
            information.writeClientConfiguration = true;
            Assert.True(page.ffatCommon.StoreConnectionInformation(information, false));
            // Refreshes the list view so a test can select the new entry by name.
            page.DisplayServersInListView();
        }

        /// <summary>
        /// Runs the action while a timer answers the first modal window it opens (by default it
        /// closes it); returns that window's caption.
        /// </summary>
        private static string AnswerModal(Action action, Action<Form> answer = null)
        {
            string caption = null;
            using (Timer timer = new Timer())
            {
                // The WinForms timer ticks on the UI thread through the message loop, and
                // ShowDialog keeps pumping that loop, so ticks run while action() is blocked in a
                // modal window.
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal);
                    if (modal != null)
                    {
                        // Stopping first keeps a later tick from answering a second window.
                        timer.Stop();
                        // The caption is read before the answer closes or changes the window.
                        caption = modal.Text;
                        (answer ?? (form => form.Close()))(modal);
                    }
                };
                timer.Start();
                // If action opens no modal window, no tick finds one and the method returns null.
                action();
            }
            return caption;
        }

        /// <summary>
        /// Asserts that the file holds each of the texts.
        /// </summary>
        internal static void AssertFileHolds(string file, params string[] texts)
        {
            string content = File.ReadAllText(file);
            foreach (string text in texts)
            {
                // Each text is a substring check, so neither order nor position in the file
                // matters.
                Assert.Contains(text, content);
            }
        }

        private static Control Find(Control root, string name)
        {
            // Searches all descendants and takes the first match; a name that matches nothing
            // throws IndexOutOfRangeException.
            return root.Controls.Find(name, true)[0];
        }

        private static void Click(Control root, string name)
        {
            ((Button)Find(root, name)).PerformClick();
        }

        private static T[] All<T>(Control root) where T : Control
        {
            // Example: for a root holding box A and a panel holding box B, the result is [A, B],
            // since direct children come before the recursion into each child.
            return root.Controls.OfType<T>().Concat(root.Controls.Cast<Control>().SelectMany(control => All<T>(control))).ToArray();
        }
    }
}
