/*
 * Checks the licence calls for the Express application: the dialogs shown when no trial has
 * started, how trial days are counted from ticks stored in the test's registry, and which
 * arguments are refused. ClearTrial reads TestInstall.Folder first so the registry path is set
 * before any registry access. SetTrial writes the stored values directly, the way the licence code
 * keeps them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;
using Obrefen.CalveLor.Licensing;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// The licence check against the refusing licence-server stand-in, with the trial values
    /// in the test's own registry (HKCR .xrxe\OpensWithProgIds). Needs DISPLAY for the dialogs.
    /// </summary>
    public class LicenseTests
    {
        private const string TrialKey = @".xrxe\OpensWithProgIds";

        private static void SetTrial(string name, DateTime value)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(TrialKey))
            {
                // Stores the date as DateTime ticks in invariant digits, the form the trial test
                // reads back with Convert.ToInt64.
                key.SetValue(name, value.Ticks.ToString(CultureInfo.InvariantCulture));
            }
        }

        private static void ClearTrial()
        {
            // Reading Folder runs TestInstall.Create once, and Create sets MONO_REGISTRY_PATH; the
            // value itself is not needed.
            string unused = TestInstall.Folder;
            Registry.ClassesRoot.DeleteSubKeyTree(".xrxe", false);
        }

        [Fact]
        public void ApplicationWithoutTrialStartSeesNagThenCouponDialogAndIsRefused()
        {
            ClearTrial();
            List<Form> shown = new List<Form>();
            // A WinForms Timer ticks through this thread's message loop, which keeps running while
            // a modal dialog is open. That lets it answer the dialogs that IsLicensedApplication
            // shows.
            Timer closer = new Timer { Interval = 300 };
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Each dialog is answered once: setting DialogResult closes a modal form, and
                    // the break handles at most one form per 300 ms tick. NagDialog gets No and
                    // CouponDialog gets Cancel.
                    if ((form is NagDialog || form is CouponDialog) && form.Visible && !shown.Contains(form))
                    {
                        shown.Add(form);
                        form.DialogResult = form is NagDialog ? DialogResult.No : DialogResult.Cancel;
                        break;
                    }
                }
            };
            closer.Start();
            using (Form owner = new Form())
            {
                Assert.False(License.IsLicensedApplication(License.ApplicationId.Express, owner));
            }
            closer.Dispose();

            // The expected order is the nag first and the coupon dialog second. After both, the
            // application is refused and its type stays Trial.
            Assert.Equal(2, shown.Count);
            Assert.IsType<NagDialog>(shown[0]);
            Assert.IsType<CouponDialog>(shown[1]);
            Assert.Equal(License.LicenseType.Trial, License.Type(License.ApplicationId.Express));
        }

        [Fact]
        public void TrialCountsThirtyDaysFromItsStartAndEndsWhenTheClockIsSetBack()
        {
            ClearTrial();
            Assert.Equal(0, License.DaysRemaining(License.ApplicationId.Express));

            // A trial started 10 days ago leaves 30 − 10 = 20 days.
            SetTrial("XRXViewer.Document", DateTime.Today.AddDays(-10));
            Assert.Equal(20, License.DaysRemaining(License.ApplicationId.Express));
            // Counting the days also writes XRXPrint.Document with the current time, which must
            // lie within the last minute.
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(TrialKey))
            {
                Assert.InRange(new DateTime(Convert.ToInt64((string)key.GetValue("XRXPrint.Document"), CultureInfo.InvariantCulture)),
                    DateTime.Now.AddMinutes(-1), DateTime.Now);
            }

            // A last-seen time two days ahead of now, as when the clock has been set back, must
            // leave no days.
            SetTrial("XRXViewer.Document", DateTime.Today);
            SetTrial("XRXPrint.Document", DateTime.Now.AddDays(2));
            Assert.True(License.DaysRemaining(License.ApplicationId.Express) <= 0);
        }

        [Fact]
        public void MissingOwnerOtherApplicationsAndOptionsAreRefused()
        {
            // A null owner, an application other than Express and OptionId.None are rejected with
            // exceptions. The four options listed are refused for Express without an exception.
            Assert.Throws<ArgumentNullException>(() => License.IsLicensedApplication(License.ApplicationId.Express, null));
            Assert.Throws<ArgumentOutOfRangeException>(() => License.IsLicensedApplication(License.ApplicationId.BatchExe, new NativeWindow()));
            Assert.Throws<ArgumentOutOfRangeException>(() => License.IsLicensedOption(License.ApplicationId.Express, License.OptionId.None));
            foreach (License.OptionId option in new[] { License.OptionId.ColorScanning, License.OptionId.SetLabeling,
                License.OptionId.UnlimitedConversion, License.OptionId.CopyrightManagement })
            {
                Assert.False(License.IsLicensedOption(License.ApplicationId.Express, option));
            }
        }
    }
}
