using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// All installer state, shared by the pages and the worker thread. The constructor only sets
    /// defaults; controller.ini and a saved GlobalData.xml override them by property name.
    /// </summary>
    public sealed class GlobalData
    {
        /// <summary>
        /// Install modes. The pages write and compare them under different names, so each alias
        /// pair shares one value: Install is ApplicationInstall with its own bit, and Uninstall is
        /// ApplicationInstall | Remove | NoPrompt, as Program builds them.
        /// </summary>
        [Flags]
        public enum InstallMode
        {
            None = 0x00,
            ApplicationInstall = 0x01,
            Install = 0x03,
            NewInstall = Install,
            Reinstall = 0x05,
            ReinstallSameVersion = Reinstall,
            Upgrade = 0x09,
            UpgradeInstall = Upgrade,
            Remove = 0x10,
            NoPrompt = 0x20,
            Uninstall = ApplicationInstall | Remove | NoPrompt,
            PushClient = 0x100,
            Individual = 0x200,
            RemoteCPAdmin = 0x400,
            ProcessManager = 0x800
        }

        /// <summary>
        /// Combined modes of the individual and push-client installs.
        /// </summary>
        public static class Installer
        {
            public const InstallMode IndividualProcessManager = InstallMode.Individual | InstallMode.ProcessManager;
            public const InstallMode PushClientIndividual = InstallMode.PushClient | InstallMode.Individual;
            public const InstallMode PushClientRemoteCPAdmin = InstallMode.PushClient | InstallMode.RemoteCPAdmin;
        }

        public enum OperatingSystem { Unknown = 0, WindowsXP, Windows2003, WindowsVista }

        public enum ControllerModes { Interactive = 0, AutomaticCDAD, AutomaticFFPMLITE, AutomaticFFPMAPP, AutomaticFMO2S, AutomaticFMO5S, EWS, FPS }

        /// <summary>
        /// The first six controller modes under the same numbers.
        /// </summary>
        public enum ControllerInstallMode { Interactive = 0, AutomaticCDAD, AutomaticFFPMLITE, AutomaticFFPMAPP, AutomaticFMO2S, AutomaticFMO5S }

        public enum ControllerConfiguration { None = 0, FMO2S, FMO5S, FMO7S }

        [Flags]
        public enum IndustryFlags { None = 0, Generic = 1, PreK_12 = 2, Legal = 4 }

        public enum DatabaseConfigMode { None = 0, Local, Remote, LocalAndRemote }

        public enum CmsType { None = 0, OfflineRipPerfSvrDb }

        public enum ScannerType { None = 0, SmartScan, EFI }

        /// <summary>
        /// The scanner chosen for this machine.
        /// </summary>
        public sealed class Scanner
        {
            public ScannerType Type { get; set; }
        }

        private static readonly GlobalData instance = new GlobalData();
        private ControllerModes? previousControllerMode;

        private GlobalData()
        {
            // Tests and trial runs move everything the installer writes under a folder of their own.
            string baseDirectory = Environment.GetEnvironmentVariable("CALVELOR_INSTALLER_BASE");
            if (string.IsNullOrEmpty(baseDirectory))
            {
                baseDirectory = Path.DirectorySeparatorChar == '/' ? "/opt/Obrefen" : @"C:\Obrefen";
            }

            FirstDefaultPath = Path.Combine(baseDirectory, "CalveLor");
            SecondDefaultPath = FirstDefaultPath;
            ThirdDefaultPath = FirstDefaultPath;
            FixedDirectory = Path.GetPathRoot(Path.GetFullPath(FirstDefaultPath));
            CPAdminInstallDirectory = Path.Combine(baseDirectory, "Common Printer Administration");
            InstallDirectory = FirstDefaultPath;
            InstallerFilesDirectory = Path.Combine(baseDirectory, "InstallerFiles");
            LogsDirectory = Path.Combine(baseDirectory, "Logs");
            StagingArea = Path.Combine(FixedDirectory, "ObrefenCalveLorStaging");
            InstallationTempDirectory = Path.Combine(Path.GetTempPath(), "ObrefenCalveLorInstaller");

            ProductName = "CalveLor";
            ProductInstallerName = "CalveLor Installer";
            XdlAdminAccountName = "XDL_ADMIN";
            Version = string.Empty;
            PreviousVersion = string.Empty;
            ScannerSelection = new Scanner();
            OperatingSystemType = GetOperatingSystemType(Environment.OSVersion);
        }

        public static GlobalData Instance
        {
            get { return instance; }
        }

        public InstallMode InstallationMode { get; set; }
        public ControllerModes ControllerMode { get; set; }

        /// <summary>
        /// The mode of the installation being replaced; without a saved one, the current mode.
        /// </summary>
        public ControllerModes PreviousControllerMode
        {
            get { return previousControllerMode ?? ControllerMode; }
            set { previousControllerMode = value; }
        }

        public OperatingSystem OperatingSystemType { get; set; }
        public ControllerConfiguration Configuration { get; set; }
        public DatabaseConfigMode DatabaseConfigurationMode { get; set; }
        public CmsType CmsConfiguration { get; set; }
        public IndustryFlags TemplateSelection { get; set; }
        public Scanner ScannerSelection { get; set; }

        public string Version { get; set; }
        public string PreviousVersion { get; set; }
        public string ProductName { get; set; }
        public string ProductInstallerName { get; set; }
        public string XdlAdminAccountName { get; set; }

        public string InstallDirectory { get; set; }
        public string CPAdminInstallDirectory { get; set; }
        public string FirstDefaultPath { get; set; }
        public string SecondDefaultPath { get; set; }
        public string ThirdDefaultPath { get; set; }
        public string FixedDirectory { get; set; }
        public string StagingArea { get; set; }
        public string InstallationTempDirectory { get; set; }
        public string InstallerFilesDirectory { get; set; }
        public string LogsDirectory { get; set; }

        public bool AcrobatRequired { get; set; }
        public bool InstallAcrobat { get; set; }
        public bool InstallWindowsServicePack { get; set; }
        public bool InstallInternetInformationServices { get; set; }
        public bool MakereadyWithIIS { get; set; }
        public bool IsAProcessManagerConfig { get; set; }
        public bool IsAMakeReadyConfig { get; set; }
        public bool IsAWebConfig { get; set; }
        public bool IsAExpressConfig { get; set; }
        public bool IsAStandaloneRemoteClientConfig { get; set; }
        public bool IsAPrintManagerAppConfig { get; set; }
        public bool IsAPrintManagerConfig { get; set; }
        public bool IsAStandaloneRmsConfig { get; set; }
        public int SharePointFound { get; set; }

        /// <summary>
        /// Loads the state a previous run saved as GlobalData.xml in the installer's temp folder:
        /// one element per property, named as the property. Without the file the defaults stay.
        /// </summary>
        public void RestoreFromXml(InstallerLog log)
        {
            log.TraceEnter(MethodBase.GetCurrentMethod());

            string xmlFile = Path.Combine(InstallationTempDirectory, "GlobalData.xml");
            if (File.Exists(xmlFile))
            {
                XmlDocument document = new XmlDocument();
                document.Load(xmlFile);
                foreach (XmlElement element in document.DocumentElement.SelectNodes("*"))
                {
                    SetProperty(element.Name, element.InnerText, log);
                }
                // The saved mode is the one the installed software was set up with.
                PreviousControllerMode = ControllerMode;
                log.WriteLine("Restored settings from {0}", xmlFile);
            }
            else
            {
                log.WriteLine("No saved settings in {0}", xmlFile);
            }

            log.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Sets the property of that name (any case) from its text; enums go by name. Unknown
        /// names and values that do not convert are logged and skipped.
        /// </summary>
        internal void SetProperty(string name, string text, InstallerLog log)
        {
            PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            try
            {
                if (property == null || !property.CanWrite)
                {
                    throw new InstallerException("There is no such setting.");
                }
                TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                property.SetValue(this, converter.ConvertFromInvariantString(text.Trim()), null);
                log.WriteLine("Setting {0} = {1}", property.Name, text);
            }
            catch (Exception Ex)
            {
                log.WriteLine("INFO: Setting {0} ignored: {1}", name, Ex.Message);
            }
        }

        private static OperatingSystem GetOperatingSystemType(System.OperatingSystem os)
        {
            if (os.Platform == PlatformID.Unix)
            {
                // Mono on Linux: treated as the server system, the one the installer only warns on.
                return OperatingSystem.Windows2003;
            }
            if (os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor == 1)
            {
                return OperatingSystem.WindowsXP;
            }
            if (os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor == 2)
            {
                return OperatingSystem.Windows2003;
            }
            if (os.Platform == PlatformID.Win32NT && os.Version.Major == 6 && os.Version.Minor == 0)
            {
                return OperatingSystem.WindowsVista;
            }
            return OperatingSystem.Unknown;
        }
    }
}
