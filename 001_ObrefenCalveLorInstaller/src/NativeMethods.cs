using System.Runtime.InteropServices;

namespace Obrefen.CalveLor.Installer
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Windows Installer state of a product by its product code; 5 = installed.
        /// </summary>
        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        internal static extern int MsiQueryProductState(string product);
    }
}
