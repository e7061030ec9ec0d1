using System.Resources;

namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// The installer's own texts and icons (InstallerSupport.resx).
    /// </summary>
    public static class InstallerSupport
    {
        private static readonly ResourceManager rm = new ResourceManager(typeof(InstallerSupport));

        public static ResourceManager RM
        {
            get { return rm; }
        }
    }
}
