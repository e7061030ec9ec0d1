namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Workflow attributes and operations.
	/// </summary>
	public interface IWorkflow
	{
		/// <summary>
		/// A workflow is an ordered set of tasks plus the settings that control how jobs move
		/// through it.
		/// </summary>
		int	id  {get;set;}
		string	name  {get;set;}
		WorkflowStatus status  {get;set;}
		string	description  {get;set;}
		string	UIConfiguration  {get;set;}
		string	modifiedDate  {get;set;}
		int	activeJobCount  {get;set;}
		int	hotFolderCount  {get;set;}
		string	attributePool  {get;set;}
		/// <summary>
		/// Decides whether non-rendezvousing children hold up the parent in this workflow.
		/// </summary>
		WorkflowRendezvous	IgnoreNonRendezvousingSubJobs
		{
			get;set;
		}

		/// <summary>
		/// Brings the stored status and counts up to date with the workflow's jobs and hot folders.
		/// </summary>
		void	UpdateWorkflowStatus();
    
		void	UpdateWorkflowHotFolderCount();

		WorkflowData	GetProperties();

		WorkflowData	GetProperties(bool includeUIConfig);

		/// <summary>
		/// Returns the task for a given step number.
		/// </summary>
		IWFTask	GetTask(int stepNumber);

		WFTaskData[]	GetTasks();
  
		/// <summary>
		/// Update/Edit the settings of the exisitng WF, with an XML.
		/// </summary>
		/// <param name="WFString"></param>
		void	EditWorkflow(string WFString);
    
		/// <summary>
		/// Rename the workflow.
		/// </summary>
		/// <param name="newName">New workflow name</param>
		void	RenameWorkflow(string newName);
    
		/// <summary>
		/// Rename workflow and the UIConfig
		/// </summary>
		/// <param name="newName"></param>
		/// <param name="UIConfig"></param>
		void	RenameWorkflow(string newName, string UIConfig);
    
		/// <summary>
		/// Update the description and UIConfiguration of a workflow.
		/// </summary>
		/// <param name="newDescription"> new description for a workflow .</param>
		/// <param name="UIConfig">new user interface configuration.</param>
		void	UpdateWorkflowDescription(string newDescription,  string UIConfig);
    
		/// <summary>
		/// Update the 
		/// properties of the workflow: name, description, worfklow rendezvous and UI configuration
		/// The op would be in transanction mode, if any one op fails, all fails.
		/// </summary>
		/// <param name="name">workflow name</param>
		/// <param name="description">workflow description </param>
		/// <param name="workflowRendezvous">workflow rendezvous value.</param>
		/// <param name="UIConfig">UIConfiguration</param>
		/// <param name="nameWasModified">Was the name modified , if true , all info should be set.</param>
		/// <param name="descriptionWasModified">Was the description modified.</param>
		/// <param name="workflowRendezvousWasModified">Was the workflow rendezvous value modified will affect the setting.</param>
		void	UpdateWorkflowProperties(string name, string description, 
			WorkflowRendezvous workflowRendezvous, string UIConfig,
			bool nameWasModified, bool descriptionWasModified, bool workflowRendezvousWasModified);

		/// <summary>
		/// privilege is an int code for the agent's access.
		/// </summary>
		void	AddWorkflowACL(int id, string agentId, int privilege);//can be operator/user
    
		void	DeleteWorkflowACL(int id, string agentId);

		void	SetUIConfig(string uiconfig);

		void	SetWFStatus(WorkflowStatus status);
    
		/// <summary>
		/// Get the branch conditions for the task at the stepNumber specified.
		/// </summary>
		/// <param name="stepNumber"></param>
		/// <returns></returns>
		CondBranch [] GetWFBranches(int stepNumber);

		/// <summary>
		/// True when the workflow has no tasks.
		/// </summary>
		bool WorkflowEmpty();
    
		bool IsDynamicWorkflow();
	}
}
