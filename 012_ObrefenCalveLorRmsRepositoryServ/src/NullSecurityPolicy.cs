/*
 * Defines a WSE policy whose single assertion supplies no SOAP filters, so messages pass through
 * both client and service pipelines without any WSE security processing.
 */
using Microsoft.Web.Services3.Design;


namespace Obrefen.CalveLor.Rms.RepositoryService
{
    public class NullSecurityPolicy : Policy
    {
        /// <summary>
        /// The base receives an empty assertion array, and the one assertion is added to Assertions
        /// afterwards.
        /// </summary>
        public NullSecurityPolicy()
            : base(new PolicyAssertion[] { })
        {
            NullSecurityPolicyAssertion nullSecurityPolicyAssertion
                                        = new NullSecurityPolicyAssertion();
            this.Assertions.Add(nullSecurityPolicyAssertion);
        }
    }

    public class NullSecurityPolicyAssertion : PolicyAssertion
    {
        public NullSecurityPolicyAssertion()
        {
        }

        /// <summary>
        /// Returning null from each of the four filter factories means no filter is inserted for
        /// that side and direction.
        /// </summary>
        public override Microsoft.Web.Services3.SoapFilter
                    CreateClientInputFilter(
                                    FilterCreationContext context)
        {
            return null;
        }

        public override Microsoft.Web.Services3.SoapFilter
                    CreateClientOutputFilter(
                                    FilterCreationContext context)
        {
            return null;
        }

        public override Microsoft.Web.Services3.SoapFilter
                    CreateServiceInputFilter(
                                    FilterCreationContext context)
        {
            return null;
        }

        public override Microsoft.Web.Services3.SoapFilter
                    CreateServiceOutputFilter(
                                    FilterCreationContext context)
        {
            return null;
        }
    }
}
