namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// Stand-in for the Windows local accounts and groups the product sets up (XDL_ADMIN): no
    /// page asks for them here, so it only keeps what it was made with.
    /// </summary>
    public class UserGroup
    {
        private readonly InstallerLog log;
        private readonly InstallerUtils utils;

        public UserGroup(InstallerLog log, InstallerUtils utils)
        {
            this.log = log;
            this.utils = utils;
        }
    }
}
