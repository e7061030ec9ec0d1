/*
 * Manages workflows by id or name. It handles fetching, existence checks that can include hidden
 * workflows, creation from a definition string, deletion, listing, querying and validation. Import
 * and export come in two forms. The ArrayList forms take a name list and a path. The int-array
 * forms also return WFSummaryInfo records through an out parameter.
 */
using System.Collections;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Workflow Collection.
	/// </summary>		

	public interface IWorkflowCollection
	{
		IWorkflow GetIWorkflow(int wfId);

		IWorkflow GetWorkflow(int id);

		IWorkflow GetWorkflow(int workflowId,
			bool includeUIConfig);

		IWorkflow GetWorkflow(string name);

		IWorkflow GetWorkflow(string name,
			bool anyOccurence);

		bool WorkflowExist(string name,
			bool includeHiddenWF);

		int CreateWorkflow(string name, string WFString);
    
		/// <summary>
		/// The longer overload can create a hidden workflow with a chosen WorkflowStatus.
		/// </summary>
		int CreateWorkflow(string name, string WFString,
			bool hidden, WorkflowStatus status);

		void DeleteWorkflow(int id);

		IWorkflow[] EnumerateWorkflows();

		ArrayList ExportWorkflows(ArrayList namelist,
			string exportPath);
    
		int[] ExportWorkflows(ArrayList wfNamelist,
			string xmlExportPath, out WFSummaryInfo[] sumInfo);

		int[] ImportWorkflows(ArrayList wfNamelist,
			string xmlImportPath, out WFSummaryInfo[] sumInfo);

		ArrayList ImportWorkflows(ArrayList namelist,
			string importPath);

		int[] ImportWorkflows(string importPath, out WFSummaryInfo[] sumInfo);

		/// <summary>
		/// Imports all WF's.
		/// </summary>
		/// <param name="importPath"></param>
		/// <returns></returns>
		ArrayList ImportWorkflows(string importPath);

		/// <summary>
		/// Imports all the hidden workflows
		/// </summary>
		/// <param name="importPath"></param>
		/// <returns></returns>
		int[] ImportHiddenWorkflows(string importPath);
    
		ArrayList QueryWorkflow(string queryExpr);

		void UpdateExternalProcessWorkflows();

		int ValidateWorkflows(string importPath);
	}
}
