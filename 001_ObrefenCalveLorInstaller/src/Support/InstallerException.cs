using System;

namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// A step of the installation that cannot go on.
    /// </summary>
    [Serializable]
    public class InstallerException : Exception
    {
        public InstallerException() { }

        public InstallerException(string message) : base(message) { }

        public InstallerException(string message, Exception innerException) : base(message, innerException) { }
    }
}
