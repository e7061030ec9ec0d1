using System;
using System.Windows.Forms;
using Obrefen.CalveLor.Installer.Support;
using System.Threading;
using System.Security.Principal;
using System.Resources;
using System.Reflection;
using System.IO;

namespace Obrefen.CalveLor.Installer
{
    public sealed class Program
    {
        private static InstallerLog          _instLog     = null;
        private static InstallerUtils        _instUtils   = null;
        private static UserGroup             _userGroup   = null;
        private static ResourceManager       _rm          = null;

        private Program() { }

        public static InstallerLog           LOG          { get { return _instLog; }      }
        public static InstallerUtils         IU           { get { return _instUtils; }    }
        public static UserGroup              UG           { get { return _userGroup; }    }
        public static ResourceManager        RM           { get { return _rm; }           }

        [STAThread]
        static void Main(string[] args)
        {
            // Declared outside the try so the finally block and the GC.KeepAlive call below can
            // still reach it.
            FileStream m = null;
            bool isNew = false;

            try
            {
                //global resource manager
                _rm = new ResourceManager(
                    "Obrefen.CalveLor.Installer.Properties.Resources",
                    Assembly.GetExecutingAssembly());

                // Single Open Instance: a lock on a file in the temp folder, which holds between
                // processes (a named mutex under Mono does not)
                m = new FileStream(Path.Combine(Path.GetTempPath(), "CalveLorInstallerRunning"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try { m.Lock(0, 1); isNew = true; } catch (IOException) { }
                if (!isNew) {
                    MessageBox.Show(RM.GetString("IDS_ALREADYRUNNING"), InstallerSupport.RM.GetString("IDS_INSTALLER_NAME"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //create logger and related components
                GlobalData.InstallMode mode;
                // Only the arguments are searched, so the executable path cannot select removal.
                if (String.Join(" ", args).IndexOf("uninstall", StringComparison.OrdinalIgnoreCase) >= 0) {
                    _instLog = new InstallerLog("Remove");
                    mode =
                        GlobalData.InstallMode.ApplicationInstall |
                        GlobalData.InstallMode.Remove |
                        GlobalData.InstallMode.NoPrompt;
                }
                else {
                    _instLog = new InstallerLog("Install");
                    mode = 
                        GlobalData.InstallMode.ApplicationInstall | 
                        GlobalData.InstallMode.Install;
                }
                // Creation order matters: InstallerUtils takes the log and UserGroup takes both,
                // so the log must be built first.
                _instUtils = new InstallerUtils(_instLog);
                _userGroup = new UserGroup(_instLog, _instUtils);

                // Current Windows Admin
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                WindowsPrincipal wp = new WindowsPrincipal(wi);
                if (!wp.IsInRole(WindowsBuiltInRole.Administrator)) {
                    MessageBox.Show(RM.GetString("IDS_INT_NOT_ADMINISTRATOR"),
                        InstallerSupport.RM.GetString("IDS_INSTALLER_NAME"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // The logger already exists here, so a non-administrator start still leaves a
                    // log entry.
                    _instLog.WriteLine("----- Current User Is Not Administrator -----");
                    return;
                }

                //write beginning log
                LOG.LogSystemInfo();
                LOG.LogDriveInfo();
                LOG.LogNetworkInfo();
                LOG.LogRegionCultureInfo();
                LOG.LogEnvironmentVariables();
                LOG.RegistryDump();

                //restore from xml
                GlobalData.Instance.RestoreFromXml(_instLog);
                // Set after RestoreFromXml so the mode chosen from this command line replaces any
                // mode restored from saved settings.
                GlobalData.Instance.InstallationMode = mode;

                //set certain flags
                IU.ParseCommandLine(args);

                IU.ReadControllerIni();

                //suppress zone check dialogs
                Environment.SetEnvironmentVariable("SEE_MASK_NOZONECHECKS", "1", EnvironmentVariableTarget.Machine);
                // Set at machine, user and process level; the process level matters because a
                // process does not see changes made to the other two.
                Environment.SetEnvironmentVariable("SEE_MASK_NOZONECHECKS", "1", EnvironmentVariableTarget.User);
                Environment.SetEnvironmentVariable("SEE_MASK_NOZONECHECKS", "1", EnvironmentVariableTarget.Process);
                
                //start the program
                ControllerSheet mainform = new ControllerSheet();
                Application.EnableVisualStyles(); //Enable Xp Style Manager
                // Processes pending window messages after visual styles are enabled and before the
                // main form's message loop starts.
                Application.DoEvents();
                Application.Run(mainform);
                
                //finish up
                LOG.WriteLine("Exiting...");
            }
            catch (System.Security.SecurityException se)
            {
                MessageBox.Show(RM.GetString("IDS_OVER_NETWORK_ERROR"),
                                InstallerSupport.RM.GetString("IDS_INSTALLER_NAME"), 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                LOG.WriteLine("Error during startup.");
                LOG.WriteLine(se.Message);
                LOG.WriteLine(se.ToString());
                return;
            }
            catch (UnauthorizedAccessException)
            {
                // This handler writes nothing to the log, so no log entry depends on the logger
                // having been created.
                MessageBox.Show("\n" + RM.GetString("IDS_INIT_ADMINISTRATOR_FAIL") + "\n\n",
                    InstallerSupport.RM.GetString("IDS_INSTALLER_NAME"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (Exception e)
            {
                MessageBox.Show(RM.GetString("IDS_FATAL_ERROR") + "\n" + e.Message,
                    InstallerSupport.RM.GetString("IDS_INSTALLER_NAME"), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                LOG.WriteLine("Error during startup.");
                LOG.WriteLine(e.Message);
                LOG.WriteLine(e.ToString());
                return;
            }
            finally
            {
                // Cleanup runs only for the copy that holds the lock; a rejected second copy
                // must not touch the running copy's temp folder or environment settings.
                if (isNew)
                {
                    //re-enable zone check dialogs
                    try
                    {
                        Environment.SetEnvironmentVariable("SEE_MASK_NOZONECHECKS", "", EnvironmentVariableTarget.Machine);
                    }
                    catch (Exception ex)
                    {
                        LOG.WriteLine(ex.Message);
                    }
                    Environment.SetEnvironmentVariable("SEE_MASK_NOZONECHECKS", "", EnvironmentVariableTarget.User);
                    Environment.SetEnvironmentVariable("SEE_MASK_NOZONECHECKS", "", EnvironmentVariableTarget.Process);

                    // clean install temp folder content but not the whole folder because installers task may have been moved to
                    // temp folder so it can install even when staging area is removed due to reboot. not deleting folder either
                    // because it may have been registered for deletion when the system also restarts later on.
                    try
                    {
                        LOG.WriteLine("INFO: Deleting file in {0}...", GlobalData.Instance.InstallationTempDirectory);
                        DirectoryInfo di = new DirectoryInfo(GlobalData.Instance.InstallationTempDirectory);
                        FileInfo[] foundFiles = di.GetFiles("*.*", SearchOption.AllDirectories);
                        // Each file is deleted in its own try block, so a locked file is logged
                        // and does not stop the rest from being deleted.
                        foreach (FileInfo file in foundFiles)
                        {
                            try
                            {
                                File.Delete(file.FullName);
                            }
                            catch (Exception e) 
                            {
                                LOG.WriteLine(e.Message);
                            }
                        }
                    }
                    catch (Exception e) 
                    {
                        LOG.WriteLine(e.Message);
                    }
                    // Removal is delayed and the staging area is included, so both folders are
                    // handled even when files were still in use during the loop above.
                    IU.RemoveDirectoryTimeDelayed(GlobalData.Instance.InstallationTempDirectory);
                    IU.RemoveDirectoryTimeDelayed(GlobalData.Instance.StagingArea);
                }
            }

            // Reached only when the try block finished, including the early returns for a second
            // copy or a non-administrator user; every catch block returns before this line.
            LOG.WriteLine("Finish, Done, Exit Now, Bye Bye!");
            // Keeps the lock file reachable until here, so the garbage collector cannot close it
            // mid-run and let a second copy start.
            GC.KeepAlive(m);

            return;
        }
    }
}
