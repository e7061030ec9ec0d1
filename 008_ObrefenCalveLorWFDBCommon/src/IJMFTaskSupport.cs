/*
 * A single-method contract that updates a JMF job, given the database server, the job's workflow
 * and the job.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Lifetime;

namespace Obrefen.CalveLor.WFDBCommon
{
	/// <summary>
	/// Summary description for IJMFTaskSupport.
	/// </summary>
	public interface IJMFTaskSupport
	{
		void updateJMFJob(IDBServer dbServer, IWorkflow workflow, IWFJob job);
	}
}
