using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;


namespace Obrefen.CalveLor.Licensing
{
    /// <summary>
    ///   Reports on the specified application's ability to run, based in its
    ///   FlexNet license.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     This class performs *no* validation of the existing license file. It simply
    ///     reports what it sees in the file, if the file is present, and populated with 
    ///     the expected values.
    ///   </para>
    /// </remarks>
    public sealed class License
    {
        /// <summary>
        ///   Suppress creation of instances of the License class.
        /// </summary>
        private License()
            : base()
        {
        }

        /// <summary>
        ///   Determines if the current application is licened to run.
        /// </summary>
        /// <param name="applicationId">
        ///   The application's unique identifier.
        /// </param>
        /// <param name="owner">
        ///   The form that owns generated dialogs.
        /// </param>
        /// <returns>
        ///   <b>True</b> if the application can run; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="applicationId"/> was not a valid
        /// value.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="owner"/> is a null reference.
        /// </exception>
        public static bool IsLicensedApplication(ApplicationId applicationId, IWin32Window owner)
        {
            bool isLicensed = false;

            // The owner is checked before the application id, so a null owner throws
            // ArgumentNullException even when the id is also invalid.
            if (owner == null)
                throw new ArgumentNullException("owner");

            // Only Express is accepted. Every other ApplicationId value throws, and the same rule
            // is repeated in each public method.
            if (applicationId != ApplicationId.Express)
                throw new ArgumentOutOfRangeException(
                    "applicationID - This library supports on Express To Print");

            // A full or not-for-resale feature returns true at once without showing any dialog.
            if (LicenseUtils.IsFlexNetLicense("ExpressToPrintXX") ||
                LicenseUtils.IsFlexNetLicense("ExpressToPrintNfrXX"))
            {
                isLicensed = true;
            }
            else
            {
                NagDialog nagDialog = new NagDialog(ApplicationId.Express);
                // The nag dialog is shown without the owner form.
                DialogResult nagResult = nagDialog.ShowDialog();

                // The state is checked again after the nag dialog closes, so any change made while
                // it was open counts. DaysRemaining runs first and, in trial mode, writes the
                // last-check time.
                isLicensed = DaysRemaining(ApplicationId.Express) > 0 ||
                    LicenseUtils.IsFlexNetLicense("ExpressToPrintXX") ||
                    LicenseUtils.IsFlexNetLicense("ExpressToPrintNfrXX");
                // The coupon dialog opens when the user answered Yes, or when nothing grants a
                // license.
                if ((nagResult == DialogResult.Yes) || (!isLicensed))
                {
                    CouponDialog couponDialog = new CouponDialog(ApplicationId.Express);
                    couponDialog.TopMost = true;
                    couponDialog.StartPosition = FormStartPosition.CenterScreen;
                    couponDialog.ShowDialog();
                }

                // This is the final answer, taken after the coupon dialog may have run. Without
                // this recheck, a coupon entered there would not count.
                isLicensed = DaysRemaining(ApplicationId.Express) > 0 ||
                    LicenseUtils.IsFlexNetLicense("ExpressToPrintXX") ||
                    LicenseUtils.IsFlexNetLicense("ExpressToPrintNfrXX");
            }

            return isLicensed;
        }

        /// <summary>
        ///   Determines if the application can use the specified option.
        /// </summary>
        /// <param name="applicationId">
        ///   The application's unique identifier.
        /// </param>
        /// <param name="optionId">
        ///   The option's unique identifier.
        /// </param>
        /// <returns>
        ///   <b>True</b> if the option is enabled; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <para>
        ///   <paramref name="applicationId"/> was not a valid
        ///   value.
        /// </para>-or-<para>
        ///   <paramref name="optionId"/> was not a valid
        ///   value.
        /// </para>
        /// </exception>
        public static bool IsLicensedOption(ApplicationId applicationId, OptionId optionId)
        {
            bool result = false;

            if (applicationId != ApplicationId.Express)
                throw new ArgumentOutOfRangeException(
                    "applicationID - This library supports on Express To Print");

            // Every known option currently reports false. None and any undefined value throw.
            switch (optionId)
            {
                default:
                    throw new ArgumentOutOfRangeException("optionId - Invalid Option ID");

                case License.OptionId.ColorScanning:
                    result = false;
                    break;

                case License.OptionId.CopyrightManagement:
                    result = false;
                    break;

                case License.OptionId.SetLabeling:
                    result = false;
                    break;

                case License.OptionId.UnlimitedConversion:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        ///   Gets the licensing type.
        /// </summary>
        /// <param name="applicationId">
        ///   The application's unique identifier.
        /// </param>
        /// <returns>
        ///   The type of licensing used by this application. Will return <b>None</b>
        ///   if the application is not licensed for use.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="applicationId"/> was not a valid
        /// value.
        /// </exception>
        public static LicenseType Type(ApplicationId applicationId)
        {
            LicenseType result;
            result = License.LicenseType.None;

            if (applicationId != ApplicationId.Express)
            {
                throw new ArgumentOutOfRangeException(
                    "applicationID - This library supports on Express To Print");
            }

          
            // The order matters because the first match wins: Full, then not-for-resale, then
            // deactivated, then trial. If none matches, the result stays None.
            if (LicenseUtils.IsFlexNetLicense("ExpressToPrintXX"))
            {
                result = LicenseType.Full;
            }
            else if (LicenseUtils.IsFlexNetLicense("ExpressToPrintNfrXX"))
            {
                result = LicenseType.NotForResale;
            }
            else if (LicenseUtils.IsDeactivatedLicense())
            {
                result = LicenseType.Deactivated;
            }
            else if (LicenseUtils.IsTrialLicense())
            {
                result = LicenseType.Trial;
            }

            return result;
        }

        /// <summary>
        ///   Prompts the user to add a new coupon license.
        /// </summary>
        /// <param name="applicationId">
        ///   The application's unique identifier.
        /// </param>
        /// <param name="owner">
        ///   The form that owns the dialog that is created.
        /// </param>
        /// <returns>
        ///   <b>True</b> if successful in obtaining information; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="applicationId"/> was not a valid
        /// value.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="owner"/> is a null reference.
        /// </exception>
        public static  bool  AddRemoveCouponLicense( ApplicationId applicationId, IWin32Window owner   )
        {   
            if ( null == owner )
	        {
		        throw new ArgumentNullException( "owner" );
	        }

        
            if (applicationId != ApplicationId.Express)
                throw new ArgumentOutOfRangeException(
                    "applicationID - This library supports on Express To Print");

            CouponDialog couponDialog = new CouponDialog(applicationId);
            couponDialog.ShowDialog(owner);
            // This is true whatever the dialog returned, so it only means the dialog was shown.
            return ( true  );
        } // AddRemoveCouponLicense



        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="applicationId"/> was not a valid
        /// value.
        /// </exception>
        public static int DaysRemaining(ApplicationId applicationId)
        {
            // Returns days of use left. In trial mode the count comes from two registry values;
            // otherwise it comes from the license file. Any exception yields 0. A permanent
            // license yields 32767, and an expired one yields zero or a negative number.
            int result = 0;

            if (applicationId != ApplicationId.Express)
                throw new ArgumentOutOfRangeException(
                    "applicationID - This library supports on Express To Print");
            
            if (LicenseUtils.IsTrialLicense())
            {
                //try to get key values from registry
                try
                {
                    // This date, 30 days before today, is passed as the last argument when reading
                    // the trial start value.
                    DateTime msCouponIdDate = DateTime.Today - new TimeSpan(30, 0, 0, 0, 0);
                    string  sxrxViewerCount = LicenseUtils.RegistryGetValue(LicenseUtils.HKey.ClassesRoot,
                        ".xrxe\\OpensWithProgIds", "XRXViewer.Document",
                        msCouponIdDate.Ticks.ToString(CultureInfo.InvariantCulture)) as string;

                    // Convert.ToInt64 returns 0 for a null string, giving DateTime ticks 0. Today
                    // minus that date is then far more than 30 days, so the result is 0. A
                    // non-numeric string throws FormatException, which the catch below also turns
                    // into 0.
                    DateTime sxrxViewerCouponIdDate = new DateTime(Convert.ToInt64(sxrxViewerCount, CultureInfo.InvariantCulture));

                    DateTime nxrxViewerDate = new DateTime(DateTime.Now.Ticks);
                    // XRXPrint.Document holds the ticks of the last time this check ran. Now's
                    // ticks are passed as the last argument.
                    string sxrxPrinterCouponIdDateTick = LicenseUtils.RegistryGetValue(LicenseUtils.HKey.ClassesRoot,
                        ".xrxe\\OpensWithProgIds", "XRXPrint.Document",
                        nxrxViewerDate.Ticks.ToString(CultureInfo.InvariantCulture)) as string;

                    DateTime xrxPrinterCouponIdDate = new DateTime(Convert.ToInt64(sxrxPrinterCouponIdDateTick, CultureInfo.InvariantCulture));
                    // A stored time later than now means the clock reads earlier than at the last
                    // check. The stored time is then left unchanged, so the condition persists
                    // until the clock passes it again.
                    if (nxrxViewerDate < xrxPrinterCouponIdDate)
                    {
                        // Now minus a later stored time gives negative ticks, so Days is zero or
                        // negative, never positive. For example, a clock set 2 days back gives -2,
                        // and less than a day back gives 0.
                        result = new TimeSpan(nxrxViewerDate.Ticks - xrxPrinterCouponIdDate.Ticks).Days;
                    }
                    else
                    {
                        // Days truncates toward zero. For example, a start 10.6 days ago gives 10,
                        // and the result is 20.
                        TimeSpan span = (DateTime.Today - sxrxViewerCouponIdDate);
                        // Clamped at 0, so a start 45 days ago gives max(-15, 0) = 0 rather than
                        // -15.
                        result = Math.Max(30 - span.Days, 0);
                        // Records now as the last-check time so that the comparison above can
                        // catch a later clock rollback. Each call in trial mode writes this value.
                        LicenseUtils.RegistrySetValue(LicenseUtils.HKey.ClassesRoot, ".xrxe\\OpensWithProgIds", "XRXPrint.Document", nxrxViewerDate.Ticks.ToString(CultureInfo.InvariantCulture));
                    }
                }
                catch
                {
                    // Covers registry read or write failures and unparsable tick strings as well
                    // as the cases above.
                    result = 0;
                }
            }
            else
            {
                // going to parse the license file
                String sValue = string.Empty;
                String sLine = string.Empty;
                string featureName = "ExpressToPrintXX";
                string featureName2 = "ExpressToPrintNfrXX";
                StreamReader strLicFile;

                // It starts as null so that the finally block can tell whether the file was ever
                // opened.
                strLicFile = null;
                try
                {
                    strLicFile = new StreamReader(LicenseUtils.licenseFile);
                    // Every matching FEATURE line overwrites the result, so the last matching line
                    // in the file decides.
                    while ((sLine = strLicFile.ReadLine()) != null)
                    {
                        // This is a case-insensitive substring test, so any line containing the
                        // word anywhere is examined, not only lines that start with it.
                        if (sLine.IndexOf("FEATURE", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            // Index 1 is the second item on the line. Only an exact,
                            // case-sensitive match against either feature name counts.
                            sValue = LicenseUtils.ExtractItemString(sLine, 1);// second record s/b the feature name
                            if ((sValue.Equals(featureName, StringComparison.Ordinal)) ||
                                sValue.Equals(featureName2, StringComparison.Ordinal))
                            {
                                // test for permanent license -- no expiration date
                                if (sLine.IndexOf("01-jan-0000", StringComparison.OrdinalIgnoreCase) > -1)
                                {
                                    // 32767 stands for no expiry. Being above zero, it makes
                                    // IsLicensedApplication treat the feature as licensed.
                                    result = 32767;
                                }
                                else
                                {
                                    DateTime LicEndDate = LicenseUtils.ExtractExpirationDate(sLine);
                                    TimeSpan span = (LicEndDate - DateTime.Now);
                                    // This counts from the current time, not from today, and Days
                                    // truncates. An expiry later today gives 0, and a past expiry
                                    // gives a negative value.
                                    result = span.Days;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // just in case -- don't know if anything can cause a file parse error
                    result = 0;
                }
                finally
                {
                    // The reader is closed on every path, including after a parse exception
                    // partway through the file.
                    if (strLicFile != null) strLicFile.Close();
                }
            }

            return result;
        }


        /// <summary>
        ///   Known license types.
        /// </summary>
        public enum LicenseType 
        {
            /// <summary>
            ///   Not licensed.
            /// </summary>
            None = 0,

            /// <summary>
            ///   Full unlimited licensed version (sellable version)
            /// </summary>
            Full = 200,

            /// <summary>
            ///   Full unlimited licensed version (non-sellable version)
            /// </summary>
            NotForResale = 202,

            /// <summary>
            ///   Trial limited version
            /// </summary>
            Trial = 204,

            /// <summary>
            ///   Deactivated limited version
            /// </summary>
            Deactivated = 206
       }

        /// <summary>
        ///   Known application identifiers.
        /// </summary>
        public enum ApplicationId
        {
            /// <summary>
            ///   Unknown license application.
            /// </summary>
            None = 0,

            /// <summary>
            ///   Identifies the Auth.exe component.
            /// </summary>
            AuthExe = 1,

            /// <summary>
            ///   Identifies the Batch.exe component.
            /// </summary>
            BatchExe = 2,

            /// <summary>
            ///   Identifies the Batch Tool component.
            /// </summary>
            BatchTool = 3,

            /// <summary>
            ///   Identifies the  BTSysTray.exe component.
            /// </summary>
            BTSysTray = 4,

            /// <summary>
            ///   Identifies the diag.exe component.
            /// </summary>
            DiagExe = 5,

            /// <summary>
            ///   Identifies the DocLib.exe component.
            /// </summary>
            DocLibExe = 6,

            /// <summary>
            ///   Identifies the DocLibLite.exe component.
            /// </summary>
            DocLibLiteExe = 7,

            /// <summary>
            ///   Identifies the domgr.exe component.
            /// </summary>
            DoMgrExe = 8,

            /// <summary>
            ///   Identifies the dsmrs.exe component.
            /// </summary>
            DsmrExe = 9,

            /// <summary>
            ///   Identifies the FSDiag.exe component.
            /// </summary>
            FSDiagExe = 10,

            /// <summary>
            ///   Identifies the jmgr.exe component.
            /// </summary>
            JobManagerExe = 11,

            /// <summary>
            ///   Identifies the LibAdmin.exe component.
            /// </summary>
            LibAdminExe = 12,

            /// <summary>
            ///   Identifies the LibSearch.exe component.
            /// </summary>
            LibSearchExe = 13,

            /// <summary>
            ///   Identifies the Net Agent.exe component.
            /// </summary>
            NetAgtExe = 14,

            /// <summary>
            ///   Identifies the NtAgtSysTray.exe component.
            /// </summary>
            NetAgtSysTrayExe = 15,

            /// <summary>
            ///   Identifies the Pintadmin.exe component.
            /// </summary>
            PAdminExe = 16,

            /// <summary>
            ///   Identifies the Rps.exe component.
            /// </summary>
            RpsExe = 17,

            /// <summary>
            ///   Identifies the ScanAndPrint.exe component.
            /// </summary>
            ScanAndPrintExe = 18,

            /// <summary>
            ///   Identifies the Server Manager.exe component.
            /// </summary>
            ServerManagerExe = 19,

            /// <summary>
            ///   Identifies the XDODDltt.exe component.
            /// </summary>
            XdodDittExe = 20,

            /// <summary>
            ///   Identifies the SecurityCert.exe component.
            /// </summary>
            SecurityCertExe = 21,

            /// <summary>
            ///   Identifies the WFPrintAdmin.exe component.
            /// </summary>
            WFPrintAdminExe = 22,

            /// <summary>
            ///   Identifies the WFJobManager.exe component.
            /// </summary>
            WFJobManagerExe = 23,

            /// <summary>
            ///   Identifies the WFBuilder.exe component.
            /// </summary>
            WFBuilderExe = 24,

            /// <summary>
            ///   Identifies the WFSubmissionClient.exe component.
            /// </summary>
            WFSubmissionClientExe = 25,

            /// <summary>
            ///   Identifies the CalveLor Admin Tool component.
            /// </summary>
            CalveLorAdminTool = 26,

            /// <summary>
            ///   Identifies the PrintManager.exe component.
            /// </summary>
            PrintManagerApp = 27,

            OnDemandConvTool = 28,

            XdlMigrationTool = 29,

            Express = 30,

            /// <summary>
            ///   Identifies the ManifestTool.exe component.
            /// </summary>
            ManifestTool = 31
        }

        /// <summary>
        ///   Known option identifiers.
        /// </summary>
        public enum OptionId
        {
            /// <summary>
            ///   The option is unknown.
            /// </summary>
            None = 0,

            /// <summary>
            ///   Identifies the option that enables color scanning.
            /// </summary>
            ColorScanning = 313,

            /// <summary>
            ///   Identifies the option that enables set labeling.
            /// </summary>
            SetLabeling,

            /// <summary>
            ///   Identifies the option that enables unlimited conversion.
            /// </summary>
            UnlimitedConversion,

            /// <summary>
            ///   Identifies the option that enables copyright managment.
            /// </summary>
            CopyrightManagement,
        }
    }
}
