/*
 * Serves DataStore requests for one host by fetching remote interfaces through WFFactory. The
 * spool directory is read from the system settings, and a workflow is looked up by name and
 * wrapped in a Workflow object.
 */
using System;

namespace Obrefen.Calvelor.SharedClientAPI
{
	internal class WFDBCommonAdapter: DataStore
	{
		public WFDBCommonAdapter(String hostName):base(hostName){}

		public override Object GetSpoolDirectory()
		{
			Obrefen.CalveLor.WFDBCommon.IWFSystem system	= CalveLor.SharedClientAPI.WFFactory.ObtainWFSystem(m_Hostname);
			String spoolDir							    = system.GetValue(Obrefen.CalveLor.WFDBCommon.WFSystemType.SpoolArea);
			return spoolDir;
		}

		public override Workflow GetWorkflow(Object worflowIdentifier)
		{
			Obrefen.CalveLor.WFDBCommon.IWorkflowCollection wfCollection  = CalveLor.SharedClientAPI.WFFactory.ObtainWorkflowCollection(m_Hostname);
			// The identifier must be a string; any other type makes this cast throw
			// InvalidCastException.
			Obrefen.CalveLor.WFDBCommon.IWorkflow wfIF				    = wfCollection.GetWorkflow((String)worflowIdentifier);
      Workflow wf =new Workflow(wfIF);
			return wf;
		}

    public override Object GetWorkflowCollection()
    {
      return null;
    }

    public override void DeleteWorkflow(Object worflowIdentifier)
    {
    }

    public override Object StoreJob(object jobInformation)
    {
      return null;
    }
	}
}
