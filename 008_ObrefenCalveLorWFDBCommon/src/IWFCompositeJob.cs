/*
 * Extends IWFJob with a parent job that owns child jobs. Children are added one by one, or all at
 * once through MakeComposite. ChildRendezvous is called for a child.
 */
namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IWFCompositeJob.
	/// </summary>
	public interface IWFCompositeJob : IWFJob
	{
		int [] stepNumbers {get;}
		ResultStatus Abort(ResultStatus status);
		bool  AddJob(IWFJob job);
		bool  AddJob(int jobId);
		IWFJob[] GetJobs();
		int GetParentId();
		bool MakeComposite(int [] childIds);
		int [] GetChildIds();
		bool IgnoreNonRendezvousingSubJobs
		{
			get;
			set;
		}
		JobStatus ChildRendezvous(IWFJob child);
	}
}
