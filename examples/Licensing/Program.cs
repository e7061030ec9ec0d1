/*
 * Shows a placeholder window and asks the licensing library whether the Express application is
 * licensed, with that window as owner. It then prints the licence type, days remaining and four
 * options to the console, and either returns 1 or runs the window until it closes and returns 0.
 */
using System;
using System.Windows.Forms;
using Obrefen.CalveLor.Licensing;

namespace Obrefen.CalveLor.Examples
{
    /// <summary>
    ///   Checks the licence of Express To Print the way the application does before it
    ///   starts: from its first window, which owns the licensing dialogs.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        public static int Main()
        {
            Form owner = new Form();
            owner.Text = "Express To Print";
            owner.Controls.Add(new Label { Text = "Checking the licence...", Dock = DockStyle.Fill });
            owner.Show();

            bool licensed = License.IsLicensedApplication(License.ApplicationId.Express, owner);
            Console.WriteLine("IsLicensedApplication: {0}", licensed);
            Console.WriteLine("Type: {0}", License.Type(License.ApplicationId.Express));
            Console.WriteLine("DaysRemaining: {0}", License.DaysRemaining(License.ApplicationId.Express));
            foreach (License.OptionId option in new[] { License.OptionId.ColorScanning, License.OptionId.SetLabeling,
                License.OptionId.UnlimitedConversion, License.OptionId.CopyrightManagement })
            {
                Console.WriteLine("IsLicensedOption({0}): {1}", option, License.IsLicensedOption(License.ApplicationId.Express, option));
            }
            // The type, days and options are printed even when the check fails, so they still
            // appear before the early exit.
            if (!licensed)
            {
                Console.WriteLine("Not licensed: the application does not start.");
                return 1;
            }

            // Controls[0] is the label added above, the form's only control.
            owner.Controls[0].Text = "Licensed.";
            // Blocks until the owner form is closed.
            Application.Run(owner);
            return 0;
        }
    }
}
