// Stand-in for Web Services Enhancements 3.0 (Microsoft.Web.Services3), compile only: the types
// the repository service's NullSecurityPolicy and CustomUsernameTokenManager build on. Nothing
// wires them into the SOAP pipeline, so the service runs without WS-Security.
using System.Collections.ObjectModel;
using System.Xml;

namespace Microsoft.Web.Services3
{
    /// <summary>
    /// A filter a policy assertion puts on an incoming or outgoing SOAP message.
    /// </summary>
    public abstract class SoapFilter
    {
    }
}

namespace Microsoft.Web.Services3.Design
{
    /// <summary>
    /// What a policy assertion gets when asked for its filters.
    /// </summary>
    public class FilterCreationContext
    {
    }

    /// <summary>
    /// One requirement of a policy, giving a filter (or null for none) for each message direction.
    /// </summary>
    public abstract class PolicyAssertion
    {
        protected PolicyAssertion()
        {
        }

        public abstract SoapFilter CreateClientInputFilter(FilterCreationContext context);

        public abstract SoapFilter CreateClientOutputFilter(FilterCreationContext context);

        public abstract SoapFilter CreateServiceInputFilter(FilterCreationContext context);

        public abstract SoapFilter CreateServiceOutputFilter(FilterCreationContext context);
    }

    /// <summary>
    /// An ordered set of policy assertions.
    /// </summary>
    public class Policy
    {
        private readonly Collection<PolicyAssertion> _assertions = new Collection<PolicyAssertion>();

        public Policy(params PolicyAssertion[] assertions)
        {
            foreach (PolicyAssertion assertion in assertions)
            {
                _assertions.Add(assertion);
            }
        }

        public Collection<PolicyAssertion> Assertions
        {
            get { return _assertions; }
        }
    }
}

namespace Microsoft.Web.Services3.Security.Tokens
{
    /// <summary>
    /// A user name and password carried in a message's security header.
    /// </summary>
    public class UsernameToken
    {
        public string Username { get; }

        public string Password { get; }
    }

    /// <summary>
    /// Checks user name tokens; a subclass returns the password expected for a token's user.
    /// </summary>
    public class UsernameTokenManager
    {
        public UsernameTokenManager()
        {
        }

        public UsernameTokenManager(XmlNodeList nodes)
        {
        }

        /// <summary>
        /// The library checks the user against the Windows accounts; this stand-in knows none, so no token
        /// gets a password.
        /// </summary>
        protected virtual string AuthenticateToken(UsernameToken token)
        {
            return null;
        }
    }
}
