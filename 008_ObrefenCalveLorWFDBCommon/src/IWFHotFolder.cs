/*
 * Describes a hot folder that feeds a target workflow. It has a path, owner, pause flag, an
 * optional minimum file count, continuous or scheduled execution with a list of times, and a
 * single-job submission rule. The min-file-count accessors also take a hot folder id.
 */
using System;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFHotFolder.
	/// </summary>
	public interface IWFHotFolder
	{
		int id {get;set;}
		string fullPath{get;}
		int workflowId{get;}
		string workflowName{get;}
		int minFileCount{get;}
		string userName{get;}
		bool useMinFileCount {get;set;}
		ExecutionMode executionMode{get;set;}
		bool paused {get;set;}
		DateTime[] schedules {get;set;}
		HotFolderSubmissionRule submitSingleJob{get;set;}
		
		WFHotFolderData GetProperties();
		int GetMinFileCount(int hfId);
		bool SetMinFileCount(int hfId, int minFileCount);
		bool GetUseMinFileCount(int hfId);
		bool SetUseMinFileCount(int hfId, bool useMinFileCount);
		bool IsTargetWorkflowDynamic();
		string GetTargetWorkflowDisplayName();
	}
}
