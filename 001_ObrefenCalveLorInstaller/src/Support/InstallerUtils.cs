using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// Registry, ini file, folder and machine checks used by the pages.
    /// </summary>
    public class InstallerUtils
    {
        public enum HKey { HKLM, HKCU }

        private readonly InstallerLog LOG;

        public InstallerUtils(InstallerLog log)
        {
            LOG = log;
        }

        /// <summary>
        /// The value, or defaultValue when the key or the value is missing.
        /// </summary>
        public object RegistryGetValue(HKey root, string subKey, string valueName, object defaultValue)
        {
            try
            {
                using (RegistryKey key = GetRoot(root).OpenSubKey(subKey))
                {
                    return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
                }
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("INFO: Reading registry {0}\\{1} {2}: {3}", root, subKey, valueName, Ex.Message);
                return defaultValue;
            }
        }

        /// <summary>
        /// Sets a value, creating the key when it is missing.
        /// </summary>
        public void RegistrySetValue(HKey root, string subKey, string name, object value)
        {
            using (RegistryKey key = GetRoot(root).CreateSubKey(subKey))
            {
                key.SetValue(name, value);
            }
            LOG.WriteLine("Registry {0}\\{1}: {2} = {3}", root, subKey, name, value);
        }

        public void RegistryDeleteValue(HKey root, string subKey, string name)
        {
            using (RegistryKey key = GetRoot(root).OpenSubKey(subKey, true))
            {
                if (key != null)
                {
                    key.DeleteValue(name, false);
                }
            }
            LOG.WriteLine("Registry {0}\\{1}: {2} deleted", root, subKey, name);
        }

        /// <summary>
        /// Reads a key of an ini file, as the Windows call of that name does: section and key in
        /// any case; a missing file, section or key gives def.
        /// </summary>
        public string ReadPrivateProfileString(string section, string key, string def, string iniPath)
        {
            string value;
            return ReadIniSection(section, iniPath).TryGetValue(key, out value) ? value : def;
        }

        /// <summary>
        /// Sets the GlobalData properties named by the keys of [controller] in controller.ini,
        /// which sits beside the program.
        /// </summary>
        public void ReadControllerIni()
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            string iniFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "controller.ini");
            foreach (KeyValuePair<string, string> setting in ReadIniSection("controller", iniFile))
            {
                GlobalData.Instance.SetProperty(setting.Key, setting.Value, LOG);
            }

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// No flag is known: the arguments are only logged.
        /// </summary>
        public void ParseCommandLine(string[] args)
        {
            LOG.WriteLine("Command line arguments: {0}", string.Join(" ", args));
        }

        /// <summary>
        /// Asks whether to stop the installation. True means the user said No: the cancel is
        /// vetoed.
        /// </summary>
        public bool ConfirmCancelEvent()
        {
            DialogResult answer = MessageBox.Show(InstallerSupport.RM.GetString("IDS_CANCEL_CONFIRM"), GlobalData.Instance.ProductInstallerName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            LOG.WriteLine("Cancel confirmed: {0}", answer);
            return answer != DialogResult.Yes;
        }

        /// <summary>
        /// True when the path is rooted on a fixed drive that is ready.
        /// </summary>
        public bool IsGoodDrive(string path)
        {
            try
            {
                DriveInfo drive = new DriveInfo(Path.GetPathRoot(path));
                return Path.IsPathRooted(path) && drive.DriveType == DriveType.Fixed && drive.IsReady;
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("INFO: Drive of {0}: {1}", path, Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Stand-in for the IIS check (the W3SVC service and its registry keys): no IIS here.
        /// </summary>
        public bool IsInternetInformationServerInstalled()
        {
            return false;
        }

        /// <summary>
        /// Stand-in for the Acrobat version check (its registry keys): no Acrobat here.
        /// </summary>
        public bool IsAcrobatInstalled(int major, int minor, int patch)
        {
            return false;
        }

        /// <summary>
        /// Stand-in for the Oracle 11g check (its registry keys): no Oracle here.
        /// </summary>
        public bool Oracle11gExists()
        {
            return false;
        }

        /// <summary>
        /// Deletes a folder with everything in it; a missing folder is left alone.
        /// </summary>
        public void RemoveDirectoryTree(string path)
        {
            if (Directory.Exists(path))
            {
                LOG.WriteLine("Removing {0}", path);
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Deletes a folder now if it can; one still in use is logged and left.
        /// </summary>
        public void RemoveDirectoryTimeDelayed(string path)
        {
            try
            {
                RemoveDirectoryTree(path);
            }
            catch (Exception Ex)
            {
                LOG.WriteLine("INFO: {0} is still in use: {1}", path, Ex.Message);
            }
        }

        private static RegistryKey GetRoot(HKey root)
        {
            return root == HKey.HKLM ? Registry.LocalMachine : Registry.CurrentUser;
        }

        /// <summary>
        /// The keys of one section, in any case. Paths written with '\' are read on Unix too.
        /// </summary>
        private Dictionary<string, string> ReadIniSection(string section, string iniPath)
        {
            Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string file = iniPath.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(file))
            {
                return keys;
            }

            bool inSection = false;
            foreach (string rawLine in File.ReadAllLines(file))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.IndexOf('=') > 0 && !line.StartsWith(";", StringComparison.Ordinal))
                {
                    string key = line.Substring(0, line.IndexOf('=')).Trim();
                    if (!keys.ContainsKey(key))
                    {
                        keys.Add(key, line.Substring(line.IndexOf('=') + 1).Trim());
                    }
                }
            }
            return keys;
        }
    }
}
