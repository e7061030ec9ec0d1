/*
 * Static methods that each return the matching value from Config unchanged: the installation
 * directory, the installation version string and the Dgp version string.
 */
using System.Windows.Forms;
using obrefen.dgpcmncs.core.tools;


namespace Obrefen.CalveLor.WFCommonCS
{
  /// <summary>
  /// Provides the installation directory and version information
  /// </summary>
    public class InstallerSettings
    {
        public static string GetInstallDir()
        {
            return Config.GetInstallationDirectory();
        }

        public static string GetInstallVersionString()
        {
            return Config.GetInstallVersionString();
        }
        public static string GetDgpVersionString()
        {
            return Config.GetDgpVersionString();
        }

    }
}
