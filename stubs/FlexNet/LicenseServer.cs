// Stand-in for the FlexNet licensing client and its activation server, which are not
// in the tree. It always refuses: no feature is licensed, no coupon is accepted, no
// licence is returned. It keeps no state, opens no connection and has no switches.
using System.IO;

namespace FlexNet
{
    /// <summary>
    ///   The licence server as the licensing library sees it. Every answer is a refusal.
    /// </summary>
    public static class LicenseServer
    {
        /// <summary>
        ///   Gets the path of the licence file (<c>license.lic</c> beside this assembly).
        ///   The stand-in never writes it.
        /// </summary>
        public static string LicenseFilePath
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(typeof(LicenseServer).Assembly.Location), "license.lic");
            }
        }

        /// <summary>
        ///   Determines if the feature is licensed. Always <b>false</b>.
        /// </summary>
        public static bool IsFeatureLicensed(string feature)
        {
            return false;
        }

        /// <summary>
        ///   Determines if the licence was deactivated. Always <b>false</b>.
        /// </summary>
        public static bool IsDeactivated()
        {
            return false;
        }

        /// <summary>
        ///   Activates a coupon for the feature. Always refused.
        /// </summary>
        public static bool ActivateCoupon(string feature, string couponCode, out string reason)
        {
            reason = "licence server refused the activation";
            return false;
        }

        /// <summary>
        ///   Returns the feature's licence to the server. There is never one to return.
        /// </summary>
        public static bool ReturnLicense(string feature, out string reason)
        {
            reason = "no licence to return";
            return false;
        }
    }
}
