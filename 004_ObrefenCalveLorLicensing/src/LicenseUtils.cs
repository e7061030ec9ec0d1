using System;
using System.Globalization;
using Microsoft.Win32;
using FlexNet;

namespace Obrefen.CalveLor.Licensing
{
    /// <summary>
    ///   Helpers of <see cref="License"/>: the FlexNet queries, the registry values
    ///   of the trial and the parsing of the licence file's FEATURE lines.
    /// </summary>
    internal static class LicenseUtils
    {
        /// <summary>
        ///   The registry roots.
        /// </summary>
        internal enum HKey
        {
            ClassesRoot,
            CurrentUser,
            LocalMachine,
            Users,
            CurrentConfig
        }

        /// <summary>
        ///   The FlexNet licence file.
        /// </summary>
        internal static string licenseFile
        {
            get { return LicenseServer.LicenseFilePath; }
        }

        /// <summary>
        ///   Determines if the licence server holds a licence for the feature.
        /// </summary>
        internal static bool IsFlexNetLicense(string featureName)
        {
            return LicenseServer.IsFeatureLicensed(featureName);
        }

        /// <summary>
        ///   Determines if the licence was deactivated.
        /// </summary>
        internal static bool IsDeactivatedLicense()
        {
            return LicenseServer.IsDeactivated();
        }

        /// <summary>
        ///   Determines if the application runs on the trial: no full, no NFR and
        ///   no deactivated licence.
        /// </summary>
        internal static bool IsTrialLicense()
        {
            return !IsFlexNetLicense("ExpressToPrintXX") &&
                !IsFlexNetLicense("ExpressToPrintNfrXX") &&
                !IsDeactivatedLicense();
        }

        /// <summary>
        ///   Reads a registry value; <paramref name="defaultValue"/> when the key or
        ///   the value is missing.
        /// </summary>
        internal static object RegistryGetValue(HKey root, string subKey, string valueName, string defaultValue)
        {
            using (RegistryKey key = OpenRoot(root).OpenSubKey(subKey, false))
            {
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
            }
        }

        /// <summary>
        ///   Writes a registry value as a string, creating the key if needed.
        /// </summary>
        internal static void RegistrySetValue(HKey root, string subKey, string valueName, string value)
        {
            using (RegistryKey key = OpenRoot(root).CreateSubKey(subKey))
            {
                key.SetValue(valueName, value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///   Returns the white-space separated item at <paramref name="index"/> of
        ///   <paramref name="line"/>, or an empty string when there is none.
        /// </summary>
        internal static string ExtractItemString(string line, int index)
        {
            string[] items = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return index >= 0 && index < items.Length ? items[index] : string.Empty;
        }

        /// <summary>
        ///   Returns the expiry date of a FEATURE line
        ///   (<c>FEATURE name vendor version expiry count ...</c>);
        ///   <c>permanent</c> never expires.
        /// </summary>
        /// <exception cref="System.FormatException">
        ///   The line holds no valid date.
        /// </exception>
        internal static DateTime ExtractExpirationDate(string featureLine)
        {
            string expiry = ExtractItemString(featureLine, 4);
            if (expiry.Equals("permanent", StringComparison.OrdinalIgnoreCase))
                return DateTime.MaxValue;

            return DateTime.ParseExact(expiry, "d-MMM-yyyy", CultureInfo.InvariantCulture);
        }

        private static RegistryKey OpenRoot(HKey root)
        {
            switch (root)
            {
                case HKey.ClassesRoot:
                    return Registry.ClassesRoot;
                case HKey.CurrentUser:
                    return Registry.CurrentUser;
                case HKey.LocalMachine:
                    return Registry.LocalMachine;
                case HKey.Users:
                    return Registry.Users;
                default:
                    return Registry.CurrentConfig;
            }
        }
    }
}
