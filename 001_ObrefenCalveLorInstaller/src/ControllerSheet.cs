using System.Linq;
using System.Reflection;
using Obrefen.CalveLor.Installer.Support;
using Obrefen.CalveLor.Installer.Wizard;

namespace Obrefen.CalveLor.Installer
{
    /// <summary>
    /// The installer's main window. The pages run in the order their data flows: the checks set
    /// the version and the final install mode that Welcome shows, and Finish records the result.
    /// A blocking check result, a removal and a cancel go straight to Finish.
    /// </summary>
    public class ControllerSheet : WizardSheet
    {
        private readonly InstallerLog LOG = Program.LOG;
        private readonly GlobalData GD = GlobalData.Instance;

        public ControllerSheet()
        {
            LOG.TraceEnter(MethodBase.GetCurrentMethod());

            Text = GD.ProductInstallerName;
            AddPage(new Initialization());
            AddPage(new Welcome());
            AddPage(new TypeOfInstall());
            AddPage(new TemplateSelection());
            AddPage(new DestinationFolder());
            AddPage(new Finish());

            LOG.TraceExit(MethodBase.GetCurrentMethod());
        }

        protected override string GetNextPage(WizardPage page)
        {
            if ((page is Initialization && StatusCode.Instance.StatusRecords.Any(r => r.Blocking)) ||
                (page is Welcome && GD.InstallationMode == GlobalData.InstallMode.Uninstall))
            {
                return "Finish";
            }
            return base.GetNextPage(page);
        }

        protected override void OnCancelled()
        {
            LOG.WriteLine("Cancelled by the user.");
            StatusCode.Instance.Code = 1610;
            base.OnCancelled();
        }
    }
}
