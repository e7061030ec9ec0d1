/*
 * Wraps a remote workflow interface, keeping the given reference in a private field.
 */
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.Calvelor.SharedClientAPI
{
  public class Workflow : WorkflowBase
  {
    Obrefen.CalveLor.WFDBCommon.IWorkflow m_wf;

    public Workflow(Obrefen.CalveLor.WFDBCommon.IWorkflow wf)
    {
      m_wf = wf;
    }
  }
}
