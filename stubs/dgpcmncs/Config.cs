// Stand-in for the maker's shared "dgpcmncs" library (not in the tree): install settings read from
// the registry key that the installer writes.
using System;
using Microsoft.Win32;

namespace obrefen.dgpcmncs.core.tools
{
    public static class Config
    {
        public const string InstallationKey = @"Software\Obrefen\Documents On Demand\CurrentVersion\Installation";

        private static readonly object sync = new object();

        /// <summary>
        /// The install folder (registry value A_XDODDIR), without a trailing separator.
        /// </summary>
        public static string GetInstallationDirectory()
        {
            string folder = GetInstallationValue("A_XDODDIR");
            return folder.Length > 3 ? folder.TrimEnd('\\', '/') : folder;
        }

        public static string GetInstallVersionString()
        {
            return GetInstallationValue("Version");
        }

        public static string GetDgpVersionString()
        {
            return typeof(Config).Assembly.GetName().Version.ToString();
        }

        private static string GetInstallationValue(string name)
        {
            // Mono's registry forgets an open key when another key object of the same name is
            // closed, so threads that read this key at once (the service's start and its cleanup
            // thread) take turns.
            lock (sync)
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(InstallationKey))
            {
                string value = key == null ? null : key.GetValue(name) as string;
                if (string.IsNullOrEmpty(value))
                {
                    throw new InvalidOperationException("Registry value " + name + " is missing under HKLM\\" + InstallationKey);
                }
                return value;
            }
        }
    }
}
