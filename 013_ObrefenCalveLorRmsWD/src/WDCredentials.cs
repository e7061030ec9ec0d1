/*
 * Holds the user name, password, domain and server address for a server, and checks whether they
 * are usable. Setting UserName splits a domain-qualified name, so doing it after setting Domain
 * can replace the domain. Domain and ServerPort play no part in AreValid.
 */
using System;
using Obrefen.CalveLor.Rms.Security;

namespace Obrefen.CalveLor.Rms.WD
{
    public class WDCredentials : ICredentials
    {
        private string _userName;
        private string _password;
        private string _domain;
        private string _server;
        private uint _serverPort;

        public string Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                _domain = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public string Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
            }
        }

        public uint ServerPort
        {
            get
            {
                return _serverPort;
            }
            set
            {
                _serverPort = value;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                // The value is parsed rather than stored, and a plain name leaves the current
                // domain as it is.
                SetDomainUserName(value);
            }
        }

        public bool AreValid()
        {
            // Only null fails the user name and password, so empty ones still pass, while the
            // server must also be non-empty.
            if (_userName == null || _password == null || String.IsNullOrEmpty(_server))
            {
                return false;
            }
            
            Uri address = null;
            try
            {
                // A relative or malformed address such as "server01" throws here, which makes the
                // credentials invalid.
                address = new Uri(_server);
            }
            catch (UriFormatException)
            {
                return false;
            }

            if (address.Scheme.Equals("http") || address.Scheme.Equals("https"))
            {
                return true;
            }
           
            return false;
        }

        private void SetDomainUserName(string userName)
        {
            if (userName == null)
            {
                _userName = null;
                return;
            }

            string[] split = userName.Split('\\');
            if (split.Length > 1)
            {
                _userName = split[1];
                _domain = split[0];
                return;
            }

            // "user@corp" gives user "user" and domain "corp"; when both separators appear, the
            // backslash form is used.
            split = userName.Split('@');
            if (split.Length > 1)
            {
                _userName = split[0];
                _domain = split[1];
                return;
            }

            _userName = userName;
        }
    }
}
