/*
 * Closes the run. When the page becomes active, it records the installation if the status code is
 * still 0 and no status record blocks; in remove mode it deletes the installation instead. It then
 * picks a title from the status and lists every status record below it. Any exception while
 * recording becomes code 1620 with a blocking failure record, so the outcome is still shown. The
 * wizard reaches this page after the last page, after a blocking check or a removal, and after a
 * cancel, which sets code 1610 first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Obrefen.CalveLor.Installer.Support;
using Obrefen.CalveLor.Installer.Wizard;

namespace Obrefen.CalveLor.Installer
{
    /// <summary>
    /// Last page. When it is shown after a run without errors or blocking records it
    /// records the installation (the install folder with rms/config and its RMSServer.properties,
    /// and the registry values Version and A_XDODDIR), or in remove mode deletes the folder and
    /// the values. It shows the outcome, the status code and the status records.
    /// </summary>
    public class Finish : WizardFullPage
    {
        /// <summary>
        /// The log's registry dump reads the same key; the Version and A_XDODDIR values under it
        /// form the installation record.
        /// </summary>
        private const string InstallationKey = "Software\\Obrefen\\Documents On Demand\\CurrentVersion\\Installation";

        private readonly InstallerLog LOG = Program.LOG;
        private readonly InstallerUtils IU = Program.IU;
        private readonly ResourceManager RM = Program.RM;
        private readonly GlobalData GD = GlobalData.Instance;
        private readonly Label titleLabel = new Label();
        private readonly Label codeLabel = new Label();
        private readonly Panel recordsPanel = new Panel();

        public Finish()
        {
            Name = "Finish";
            titleLabel.Font = new Font(Font.FontFamily, 12, FontStyle.Bold);
            titleLabel.Bounds = new Rectangle(176, 12, 310, 44);
            codeLabel.Bounds = new Rectangle(176, 60, 310, 20);
            recordsPanel.Bounds = new Rectangle(176, 88, 315, 220);
            // Scrolls once the stacked records grow past the panel's 220-pixel height.
            recordsPanel.AutoScroll = true;
            Controls.AddRange(new Control[] { titleLabel, codeLabel, recordsPanel });
            // The work runs when the page becomes active rather than when it is built, so it sees
            // the status the earlier pages left.
            SetActive += new CancelEventHandler(Finish_SetActive);
        }

        private void Finish_SetActive(object sender, CancelEventArgs e)
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            SetWizardButtons(WizardButtons.Finish);
            Complete();

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        private void Complete()
        {
            StatusCode status = StatusCode.Instance;
            // Computed before recording, so a failure record added below does not change it; the
            // error title still wins because the code is tested first.
            bool blocked = status.StatusRecords.Any(r => r.Blocking);
            // A cancel (1610) or an earlier nonzero code skips recording and leaves the machine as
            // it is.
            if (status.Code == 0 && !blocked)
            {
                try
                {
                    RecordInstallation();
                }
                catch (Exception Ex)
                {
                    LOG.WriteLine("ERROR: Recording the installation: {0}", Ex.ToString());
                    // A nonzero code selects the error title below and is the code shown.
                    status.Code = 1620;
                    status.StatusRecords.Add(new StatusCode.StatusRecord(StatusCode.Icon.Fail, RM.GetString("IDS_FATAL_ERROR"), Ex.Message, true));
                }
            }

            // Differs from status.Code only for a blocked run, which keeps code 0 but shows 1640.
            int shownCode = status.Code;
            string titleId = "IDS_FINISH_TITLE_SUCCESS";
            // The order of tests matters: cancel comes before other codes, codes before blocking
            // records, and Removed applies only to a clean remove. For example, code 0 with one
            // blocking record gives the blocked title and shows 1640.
            if (status.Code == 1610)
            {
                titleId = "IDS_FINISH_TITLE_CANCELLED";
            }
            else if (status.Code != 0)
            {
                titleId = "IDS_FINISH_TITLE_ERROR";
            }
            else if (blocked)
            {
                titleId = "IDS_FINISH_TITLE_BLOCKED";
                shownCode = 1640;
            }
            else if (GD.InstallationMode == GlobalData.InstallMode.Uninstall)
            {
                titleId = "IDS_FINISH_TITLE_REMOVED";
            }
            LOG.WriteLine("Finish: {0}, status code {1}", titleId, shownCode);

            titleLabel.Text = RM.GetString(titleId);
            codeLabel.Text = string.Format(RM.GetString("IDS_FINISH_CODE"), shownCode);
            // Records stack down from the panel's top, and y is the next free row.
            int y = 0;
            foreach (StatusCode.StatusRecord record in status.StatusRecords)
            {
                PictureBox icon = new PictureBox();
                icon.Image = status.ImageList16.Images[(int)record.Icon];
                icon.Bounds = new Rectangle(0, y, 16, 16);
                Label text = new Label();
                // The message, then the action on its own line.
                text.Text = record.Message + Environment.NewLine + record.Action;
                text.Location = new Point(22, y);
                // The height comes from wrapping at 270 pixels, so a record measuring 30 pixels
                // tall moves the next one to y + 40.
                text.Size = TextRenderer.MeasureText(text.Text, Font, new Size(270, 0), TextFormatFlags.WordBreak);
                recordsPanel.Controls.Add(icon);
                recordsPanel.Controls.Add(text);
                y += text.Height + 10;
            }
        }

        /// <summary>
        /// Writes or, in remove mode, deletes the installation record.
        /// </summary>
        private void RecordInstallation()
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            if (GD.InstallationMode == GlobalData.InstallMode.Uninstall)
            {
                // The folder comes from the registry rather than from GlobalData, so removal
                // deletes what the last install recorded.
                string installDirectory = IU.RegistryGetValue(InstallerUtils.HKey.HKLM, InstallationKey, "A_XDODDIR", string.Empty) as string;
                // Rejects an empty value or a drive root such as C:\, whose full path equals its
                // own root; Complete turns the exception into code 1620.
                if (string.IsNullOrEmpty(installDirectory) || Path.GetFullPath(installDirectory) == Path.GetPathRoot(Path.GetFullPath(installDirectory)))
                {
                    throw new InstallerException("The installation folder \"" + installDirectory + "\" cannot be removed.");
                }
                // The folder goes first, so if deleting it throws, the registry values stay and
                // still name it.
                IU.RemoveDirectoryTree(installDirectory);
                IU.RegistryDeleteValue(InstallerUtils.HKey.HKLM, InstallationKey, "A_XDODDIR");
                IU.RegistryDeleteValue(InstallerUtils.HKey.HKLM, InstallationKey, "Version");
            }
            else if (GD.InstallationMode == GlobalData.InstallMode.NewInstall ||
                     GD.InstallationMode == GlobalData.InstallMode.Reinstall ||
                     GD.InstallationMode == GlobalData.InstallMode.Upgrade)
            {
                // Stored without a trailing separator; for example, C:\Obrefen\CalveLor\ becomes
                // C:\Obrefen\CalveLor.
                string installDirectory = GD.InstallDirectory.TrimEnd('\\', '/');
                string configDirectory = Path.Combine(Path.Combine(installDirectory, "rms"), "config");
                Directory.CreateDirectory(configDirectory);
                string settingsFile = Path.Combine(configDirectory, "RMSServer.properties");
                // An existing settings file is kept, so a reinstall or upgrade does not replace
                // it.
                if (!File.Exists(settingsFile))
                {
                    // The template file sits beside the running installer.
                    File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "RMSServer.properties"), settingsFile);
                }
                // The registry is written last, so a failure while creating the folder or copying
                // the file leaves no record.
                IU.RegistrySetValue(InstallerUtils.HKey.HKLM, InstallationKey, "Version", GD.Version);
                IU.RegistrySetValue(InstallerUtils.HKey.HKLM, InstallationKey, "A_XDODDIR", installDirectory);
            }

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }
    }
}
