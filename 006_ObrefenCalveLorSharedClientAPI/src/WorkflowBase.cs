/*
 * Empty class with only a parameterless constructor.
 */
namespace Obrefen.Calvelor.SharedClientAPI
{
    public class WorkflowBase
    {
        public WorkflowBase()
        {
        }
    }
}
