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

		public int CreateWorkflow(string name, string WFString) { return CreateWorkflow(name, WFString, false, WorkflowStatus.Enabled); }

		public int CreateWorkflow(string name, string WFString, bool hidden, WorkflowStatus status)
		{
			int id = 0;
			store.Change(delegate
			{
				WorkflowRecord r = new WorkflowRecord();
				r.Definition = WFString;
				r.Data = new WorkflowData(id = NextId(store.Data), name, status, "", "", DateTime.Now.ToString(), 0);
				r.Data.hidden = hidden;
				store.Data.Workflows.Add(id, r);
				store.Publish(WFEventType.NewWorkflowAvailable, WFEventSubType.None, new WorkflowData(new Workflow(store, id)));
			});
			return id;
		}

		public IWorkflow GetIWorkflow(int wfId) { return GetWorkflow(wfId); }
		public IWorkflow GetWorkflow(int workflowId, bool includeUIConfig) { return GetWorkflow(workflowId); }

		public IWorkflow GetWorkflow(int id)
		{
			return store.Read(d => d.Workflows.ContainsKey(id)) ? new Workflow(store, id) : null;
		}

		public IWorkflow GetWorkflow(string name) { return GetWorkflow(name, false); }

		public IWorkflow GetWorkflow(string name, bool anyOccurence)
		{
			int id = store.Read(d =>
			{
				foreach (WorkflowRecord r in d.Workflows.Values)
				{
					if (r.Data.name == name)
					{
						return r.Data.id;
					}
				}
				return -1;
			});
			return id < 0 ? null : new Workflow(store, id);
		}

		public bool WorkflowExist(string name, bool includeHiddenWF) { return GetWorkflow(name) != null; }

		public void DeleteWorkflow(int id)
		{
			store.Change(delegate
			{
				WorkflowData data = new WorkflowData(new Workflow(store, id));
				store.Data.Workflows.Remove(id);
				store.Publish(WFEventType.DeleteWorkflowRequest, WFEventSubType.None, data);
			});
		}

		/// <summary>
		/// The workflows that are not hidden, in id order.
		/// </summary>
		public IWorkflow[] EnumerateWorkflows()
		{
			List<IWorkflow> list = new List<IWorkflow>();
			foreach (int id in Ids(d => d.Workflows))
			{
				if (!store.Read(d => d.Workflows[id].Data.hidden))
				{
					list.Add(new Workflow(store, id));
				}
			}
			return list.ToArray();
		}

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
	/// A change sends WorkflowUpdate with the sub type of what changed.
	/// </summary>
	public class Workflow : Item<WorkflowData>, IWorkflow
	{
		public Workflow(Store store, int id) : base(store, id, (d, i) => d.Workflows[i].Data) { }

		private void Set(WFEventSubType subType, Action<WorkflowData> change)
		{
			Set(WFEventType.WorkflowUpdate, subType, delegate(WorkflowData wf) { change(wf); wf.modifiedDate = DateTime.Now.ToString(); });
		}

		protected override object Payload(WorkflowData item)
		{
			return new WorkflowData(this);
		}

		public int id { get { return m_id; } set { throw NS(); } }
		public string name { get { return D.name; } set { Set(WFEventSubType.UpdateName, d => d.name = value); } }
		public WorkflowStatus status { get { return D.status; } set { Set(WFEventSubType.UpdateStatus, d => d.status = value); } }
		public string description { get { return D.description; } set { Set(WFEventSubType.UpdateDescription, d => d.description = value); } }
		public string UIConfiguration { get { return D.UIConfiguration; } set { Set(WFEventSubType.UpdateUIConfig, d => d.UIConfiguration = value); } }
		public string modifiedDate { get { return D.modifiedDate; } set { throw NS(); } }
		public string attributePool { get { return D.attributePool; } set { Set(WFEventSubType.UpdateAll, d => d.attributePool = value); } }
		public WorkflowRendezvous IgnoreNonRendezvousingSubJobs { get { return D.IgnoreNonRendezvoused; } set { Set(WFEventSubType.UpdateAll, d => d.IgnoreNonRendezvoused = value); } }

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
		public WorkflowData GetProperties(bool includeUIConfig) { return GetProperties(); }
		public void RenameWorkflow(string newName) { name = newName; }

		public void RenameWorkflow(string newName, string UIConfig)
		{
			Set(WFEventSubType.UpdateName | WFEventSubType.UpdateUIConfig, delegate(WorkflowData d) { d.name = newName; d.UIConfiguration = UIConfig; });
		}

		public void SetUIConfig(string uiconfig) { UIConfiguration = uiconfig; }
		public void SetWFStatus(WorkflowStatus status) { this.status = status; }
		public bool IsDynamicWorkflow() { return WorkflowData.IsDynamicWorkflow(name); }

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
			WorkflowRecord wf;
			return new HotFolder(store, Add(d => d.HotFolders, newHotFolder, delegate(WFHotFolderData h, int id)
			{
				h.id = id;
				h.workflowName = store.Data.Workflows.TryGetValue(h.workflowId, out wf) ? wf.Data.name : h.workflowName;
			}, WFEventType.NewHotFolderAvailable));
		}

		public IWFHotFolder GetIWFHotFolder(int hotfolderId)
		{
			return store.Read(d => d.HotFolders.ContainsKey(hotfolderId)) ? new HotFolder(store, hotfolderId) : null;
		}

		public IWFHotFolder[] EnumerateHotFolders()
		{
			return Ids(d => d.HotFolders).ConvertAll(id => (IWFHotFolder)new HotFolder(store, id)).ToArray();
		}

		public void DeleteHotFolder(int id) { Remove(d => d.HotFolders, id, WFEventType.DeleteHotFolderRequest); }

		public void PauseResumeHotFolder(int id, bool paused)
		{
			new HotFolder(store, id).paused = paused;
		}

		public void ResetHotFolder(WFHotFolderData hotFolderData) => throw NS();
	}

	public class HotFolder : Item<WFHotFolderData>, IWFHotFolder
	{
		public HotFolder(Store store, int id) : base(store, id, (d, i) => d.HotFolders[i]) { }

		private void Set(WFEventType eventType, Action<WFHotFolderData> change)
		{
			Set(eventType, WFEventSubType.None, change);
		}

		public int id { get { return m_id; } set { throw NS(); } }
		public string fullPath { get { return D.fullPath; } }
		public int workflowId { get { return D.workflowId; } }
		public string workflowName { get { return D.workflowName; } }
		public int minFileCount { get { return D.minFileCount; } }
		public string userName { get { return D.userName; } }
		public bool useMinFileCount { get { return D.useMinFileCount; } set { Set(WFEventType.UseMinFileCountUpdate, d => d.useMinFileCount = value); } }
		public ExecutionMode executionMode { get { return D.executionMode; } set { Set(WFEventType.HotFolderUpdate, d => d.executionMode = value); } }
		public bool paused { get { return D.paused; } set { Set(value ? WFEventType.HotFolderPaused : WFEventType.HotFolderResumed, d => d.paused = value); } }
		public DateTime[] schedules { get { return D.schedules; } set { Set(WFEventType.HotFolderUpdate, d => d.schedules = value); } }
		public HotFolderSubmissionRule submitSingleJob { get { return D.submitSingleJob; } set { Set(WFEventType.HotFolderUpdate, d => d.submitSingleJob = value); } }

		public int GetMinFileCount(int hfId) { return new HotFolder(store, hfId).minFileCount; }
		public bool GetUseMinFileCount(int hfId) { return new HotFolder(store, hfId).useMinFileCount; }

		public bool SetMinFileCount(int hfId, int minFileCount)
		{
			new HotFolder(store, hfId).Set(WFEventType.MinFileCountUpdate, WFEventSubType.None, d => d.minFileCount = minFileCount);
			return true;
		}

		public bool SetUseMinFileCount(int hfId, bool useMinFileCount)
		{
			new HotFolder(store, hfId).useMinFileCount = useMinFileCount;
			return true;
		}

		public bool IsTargetWorkflowDynamic() { return WorkflowData.IsDynamicWorkflow(workflowName); }
		public string GetTargetWorkflowDisplayName() { return IsTargetWorkflowDynamic() ? WorkflowData.GetDynamicWorkflowDisplayName() : workflowName; }
	}
}
