/*
 * Supplies a username token manager whose constructors and token check all forward to the base
 * manager, so its behavior matches the base class.
 */
using System;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;
using System.Text;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
    /// <summary>
    /// Code access security demands unmanaged-code permission from callers.
    /// </summary>
    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    public class CustomUsernameTokenManager : UsernameTokenManager
    {
        public CustomUsernameTokenManager() : base() { }

        public CustomUsernameTokenManager(XmlNodeList nodes) : base(nodes) { }

        //Gets the password corresponding to the username.
        protected override String AuthenticateToken(UsernameToken token)
        {
            // Returns the base result unchanged, adding no checks of its own.
            return base.AuthenticateToken(token);
        }
    }
}
