// Part of the WFDBServer stand-in (see Program.cs): workflows and hot folders.
// Members that 006 does not call throw NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.WFDBServer
{
	public class WorkflowCollection : Served, IWorkflowCollection
	{
		public WorkflowCollection(Store store) : base(store) { }

		/// <summary>
		/// Keeps a new enabled workflow; its definition is not kept (no task of it is served).
		/// </summary>
		public int CreateWorkflow(string name, string WFString)
		{
			int id = 0;
			store.Change(delegate
			{
				store.Data.Workflows.Add(id = NextId(store.Data), new WorkflowData(id, name, WorkflowStatus.Enabled, "", "", DateTime.Now.ToString(), 0));
				store.Publish(WFEventType.NewWorkflowAvailable, WFEventSubType.None, new WorkflowData(new Workflow(store, id)));
			});
			return id;
		}

		public IWorkflow GetWorkflow(int id)
		{
			return store.Read(d => d.Workflows.ContainsKey(id)) ? new Workflow(store, id) : null;
		}

		public IWorkflow GetWorkflow(string name)
		{
			int id = store.Read(d =>
			{
				foreach (WorkflowData wf in d.Workflows.Values)
				{
					if (wf.name == name)
					{
						return wf.id;
					}
				}
				return -1;
			});
			return id < 0 ? null : new Workflow(store, id);
		}

		/// <summary>
		/// The workflows in id order.
		/// </summary>
		public IWorkflow[] EnumerateWorkflows()
		{
			return Ids(d => d.Workflows).ConvertAll(id => (IWorkflow)new Workflow(store, id)).ToArray();
		}

		public int CreateWorkflow(string name, string WFString, bool hidden, WorkflowStatus status) => throw NS();
		public IWorkflow GetIWorkflow(int wfId) => throw NS();
		public IWorkflow GetWorkflow(int workflowId, bool includeUIConfig) => throw NS();
		public IWorkflow GetWorkflow(string name, bool anyOccurence) => throw NS();
		public bool WorkflowExist(string name, bool includeHiddenWF) => throw NS();
		public void DeleteWorkflow(int id) => throw NS();
		public ArrayList ExportWorkflows(ArrayList namelist, string exportPath) => throw NS();
		public int[] ExportWorkflows(ArrayList wfNamelist, string xmlExportPath, out WFSummaryInfo[] sumInfo) => throw NS();
		public int[] ImportWorkflows(ArrayList wfNamelist, string xmlImportPath, out WFSummaryInfo[] sumInfo) => throw NS();
		public ArrayList ImportWorkflows(ArrayList namelist, string importPath) => throw NS();
		public int[] ImportWorkflows(string importPath, out WFSummaryInfo[] sumInfo) => throw NS();
		public ArrayList ImportWorkflows(string importPath) => throw NS();
		public int[] ImportHiddenWorkflows(string importPath) => throw NS();
		public ArrayList QueryWorkflow(string queryExpr) => throw NS();
		public void UpdateExternalProcessWorkflows() => throw NS();
		public int ValidateWorkflows(string importPath) => throw NS();
	}

	/// <summary>
	/// One workflow; the job and hot-folder counts are counted from the kept jobs and hot folders.
	/// A rename sends WorkflowUpdate (UpdateName).
	/// </summary>
	public class Workflow : Item<WorkflowData>, IWorkflow
	{
		public Workflow(Store store, int id) : base(store, id, (d, i) => d.Workflows[i]) { }

		protected override object Payload(WorkflowData item)
		{
			return new WorkflowData(this);
		}

		public int id { get { return m_id; } set { throw NS(); } }
		public string name { get { return D.name; } set { throw NS(); } }
		public WorkflowStatus status { get { return D.status; } set { throw NS(); } }
		public string description { get { return D.description; } set { throw NS(); } }
		public string UIConfiguration { get { return D.UIConfiguration; } set { throw NS(); } }
		public string modifiedDate { get { return D.modifiedDate; } set { throw NS(); } }
		public string attributePool { get { return D.attributePool; } set { throw NS(); } }
		public WorkflowRendezvous IgnoreNonRendezvousingSubJobs { get { return D.IgnoreNonRendezvoused; } set { throw NS(); } }

		public int activeJobCount
		{
			get { return store.Read(d => new List<JobRecord>(d.Jobs.Values).FindAll(j => j.Data.workflowId == m_id).Count); }
			set { throw NS(); }
		}

		public int hotFolderCount
		{
			get { return store.Read(d => new List<WFHotFolderData>(d.HotFolders.Values).FindAll(h => h.workflowId == m_id).Count); }
			set { throw NS(); }
		}

		public new WorkflowData GetProperties() { return new WorkflowData(this); }

		public void RenameWorkflow(string newName)
		{
			Set(WFEventType.WorkflowUpdate, WFEventSubType.UpdateName, delegate(WorkflowData wf) { wf.name = newName; wf.modifiedDate = DateTime.Now.ToString(); });
		}

		public WorkflowData GetProperties(bool includeUIConfig) => throw NS();
		public void RenameWorkflow(string newName, string UIConfig) => throw NS();
		public void SetUIConfig(string uiconfig) => throw NS();
		public void SetWFStatus(WorkflowStatus status) => throw NS();
		public bool IsDynamicWorkflow() => throw NS();
		public void UpdateWorkflowStatus() => throw NS();
		public void UpdateWorkflowHotFolderCount() => throw NS();
		public IWFTask GetTask(int stepNumber) => throw NS();
		public WFTaskData[] GetTasks() => throw NS();
		public void EditWorkflow(string WFString) => throw NS();
		public void UpdateWorkflowDescription(string newDescription, string UIConfig) => throw NS();
		public void UpdateWorkflowProperties(string name, string description, WorkflowRendezvous workflowRendezvous, string UIConfig,
			bool nameWasModified, bool descriptionWasModified, bool workflowRendezvousWasModified) => throw NS();
		public void AddWorkflowACL(int id, string agentId, int privilege) => throw NS();
		public void DeleteWorkflowACL(int id, string agentId) => throw NS();
		public CondBranch[] GetWFBranches(int stepNumber) => throw NS();
		public bool WorkflowEmpty() => throw NS();
	}

	public class HotFolderCollection : Served, IHotFolderCollection
	{
		public HotFolderCollection(Store store) : base(store) { }

		/// <summary>
		/// Keeps a copy of the data under a new id, with the name of its workflow.
		/// </summary>
		public IWFHotFolder CreateHotFolder(WFHotFolderData newHotFolder)
		{
			WorkflowData wf;
			return new HotFolder(store, Add(d => d.HotFolders, newHotFolder, delegate(WFHotFolderData h, int id)
			{
				h.id = id;
				h.workflowName = store.Data.Workflows.TryGetValue(h.workflowId, out wf) ? wf.name : h.workflowName;
			}, WFEventType.NewHotFolderAvailable));
		}

		public IWFHotFolder[] EnumerateHotFolders()
		{
			return Ids(d => d.HotFolders).ConvertAll(id => (IWFHotFolder)new HotFolder(store, id)).ToArray();
		}

		public void PauseResumeHotFolder(int id, bool paused)
		{
			new HotFolder(store, id).Set(paused ? WFEventType.HotFolderPaused : WFEventType.HotFolderResumed, WFEventSubType.None, d => d.paused = paused);
		}

		public IWFHotFolder GetIWFHotFolder(int hotfolderId) => throw NS();
		public void DeleteHotFolder(int id) => throw NS();
		public void ResetHotFolder(WFHotFolderData hotFolderData) => throw NS();
	}

	public class HotFolder : Item<WFHotFolderData>, IWFHotFolder
	{
		public HotFolder(Store store, int id) : base(store, id, (d, i) => d.HotFolders[i]) { }

		public int id { get { return m_id; } set { throw NS(); } }
		public string fullPath => throw NS();
		public int workflowId => throw NS();
		public string workflowName => throw NS();
		public int minFileCount => throw NS();
		public string userName => throw NS();
		public bool useMinFileCount { get => throw NS(); set => throw NS(); }
		public ExecutionMode executionMode { get => throw NS(); set => throw NS(); }
		public bool paused { get => throw NS(); set => throw NS(); }
		public DateTime[] schedules { get => throw NS(); set => throw NS(); }
		public HotFolderSubmissionRule submitSingleJob { get => throw NS(); set => throw NS(); }
		public int GetMinFileCount(int hfId) => throw NS();
		public bool GetUseMinFileCount(int hfId) => throw NS();
		public bool SetMinFileCount(int hfId, int minFileCount) => throw NS();
		public bool SetUseMinFileCount(int hfId, bool useMinFileCount) => throw NS();
		public bool IsTargetWorkflowDynamic() => throw NS();
		public string GetTargetWorkflowDisplayName() => throw NS();
	}
}
