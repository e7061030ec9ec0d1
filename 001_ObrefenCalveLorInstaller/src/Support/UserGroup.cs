namespace Obrefen.CalveLor.Installer.Support
{
    /// <summary>
    /// Stand-in for the Windows local accounts and groups the product sets up (XDL_ADMIN): no
    /// page asks for them here, so it does nothing.
    /// </summary>
    public class UserGroup
    {
        public UserGroup(InstallerLog log, InstallerUtils utils)
        {
        }
    }
}
