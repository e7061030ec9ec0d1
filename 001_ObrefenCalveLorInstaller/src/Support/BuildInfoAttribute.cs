using System;

namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// The product version the installer installs, as "major.minor [a.b.c.d]".
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class BuildInfoAttribute : Attribute
    {
        private readonly string version;

        public BuildInfoAttribute(string version)
        {
            this.version = version;
        }

        public string Version
        {
            get { return version; }
        }
    }
}
