using System;
using System.IO;
using Microsoft.Win32;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// One temporary install folder per test run, named by a registry of the test's own
    /// (MONO_REGISTRY_PATH), laid out as the installer leaves it.
    /// </summary>
    public static class TestInstall
    {
        private static readonly Lazy<string> folder = new Lazy<string>(Create);

        public static string Folder
        {
            get { return folder.Value; }
        }

        private static string Create()
        {
            string root = Path.Combine(Path.GetTempPath(), "calvelor-test-" + Guid.NewGuid().ToString("N"));
            string install = Path.Combine(root, "install");
            Directory.CreateDirectory(Path.Combine(install, "rms", "config"));
            Directory.CreateDirectory(Path.Combine(install, "rms", "bin"));
            Directory.CreateDirectory(Path.Combine(install, "Logs"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Obrefen\Documents On Demand\CurrentVersion\Installation"))
            {
                key.SetValue("A_XDODDIR", install);
                key.SetValue("Version", "1.0");
            }
            return install;
        }
    }
}
