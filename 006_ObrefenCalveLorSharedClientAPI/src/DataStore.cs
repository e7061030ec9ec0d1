/*
 * Base class that holds a host name for subclasses. Every virtual member here returns null or does
 * nothing, so the real behaviour must come from overrides.
 */
using System;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.Calvelor.SharedClientAPI
{
    public class DataStore
    {
        protected string m_Hostname;
        public DataStore(string hostname)
        {
            m_Hostname = hostname;
        }

        public virtual Object GetSpoolDirectory()
        {
            return null;
        }

        public virtual Workflow GetWorkflow(Object worflowIdentifier)
        {
            return null;
        }


        public virtual Object GetWorkflowCollection()
        {
            return null;
        }

        public virtual Object StoreJob(Object jobInformation)
        {
            return null;
        }
        public virtual void DeleteWorkflow(Object worflowIdentifier)
        { 
        }
    }
}
