/*
 * Connects to the workflow server on the host named by the first argument, or the loopback
 * address. It makes sure an Example workflow, a printer and a server exist, then lists workflows,
 * printers, servers and jobs. Next it subscribes a Listener to workflow, job and progress events
 * and submits a two-step job. The job is paused, proceeded and resumed while the Listener prints
 * what arrives. The repository settings are then read. Any WFSharedClientException in this part
 * returns 1. With a second argument, a temp file makes a round trip through an FTP server, outside
 * that try block.
 */
using System;
using System.IO;
using System.Threading;
using Obrefen.CalveLor.SharedClientAPI;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.Examples
{
	/// <summary>
	/// Uses the shared client API as a workflow client program does: lists what the workflow
	/// server keeps, listens to its events while a job is submitted, paused, resumed and moved on a
	/// step, reads the repository settings, and moves a file through an FTP server.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Overrides the event callbacks of WFClientEventData so that each one writes a line to the
		/// console; the base takes the server host.
		/// </summary>
		private class Listener : WFClientEventData
		{
			public Listener(string host) : base(host) { }

			/// <summary>
			/// Only the count of jobs in the range is printed, not the jobs themselves.
			/// </summary>
			public override void OnEventNewJobInitRange(IWFJob[] data, int start, int length) { Console.WriteLine("  event: {0} job(s) on the server", length); }
			public override void OnEventWorkflowEnumerationDone() { Console.WriteLine("  event: workflows listed"); }
			public override void OnEventNewJobAvailable(WFJobData data) { Print("new job", data); }
			public override void OnEventJobStatusUpdate(WFJobData data) { Print("job status", data); }
			public override void OnEventAdvanceToNextTask(WFJobData data) { Print("next task", data); }
			public override void OnEventTaskPercentageDone(PercentInfo data) { Console.WriteLine("  progress: job {0} step {1}: {2}% {3}", data.dwJobId, data.dwTaskId, data.dwProgress, data.bstrProgressString); }

			/// <summary>
			/// Shared by the new-job, status and next-task events, so all three print the same
			/// fields.
			/// </summary>
			private static void Print(string what, WFJobData job)
			{
				Console.WriteLine("  event: {0}: job {1} '{2}' {3}, step {4} ({5})", what, job.id, job.name, job.jobStatus, job.stepNumber, job.processType);
			}
		}

		public static int Main(string[] args)
		{
			string host = args.Length > 0 ? args[0] : "127.0.0.1";
			try
			{
				IWorkflowCollection workflows = WFFactory.ObtainWorkflowCollection(host);
				// A null result means the workflow is missing; creating it only then lets repeated
				// runs reuse it.
				if (workflows.GetWorkflow("Example") == null)
				{
					workflows.CreateWorkflow("Example", "<Workflow/>");
				}
				// A printer is added only when none exist at all, whatever their names.
				if (WFFactory.ObtainPrinterCollection(host).EnumeratePrinters().Length == 0)
				{
					PrinterData printer = new PrinterData();
					printer.name = "Example printer";
					printer.printQueueName = "queue1";
					WFFactory.ObtainPrinterCollection(host).CreatePrinter(printer);
				}
				if (WFFactory.ObtainServerCollection(host).EnumerateServers().Length == 0)
				{
					WFServerData server = new WFServerData();
					server.name = "Print server";
					server.host = host;
					server.processType = ProcessType.Print;
					WFFactory.ObtainServerCollection(host).CreateServer(server);
				}
				Console.WriteLine("Spool folder: {0}", WFFactory.ObtainWFSystem(host).GetValue(WFSystemType.SpoolDirectory));
				foreach (IWorkflow wf in workflows.EnumerateWorkflows())
				{
					WorkflowData data = wf.GetProperties();
					Console.WriteLine("Workflow {0} '{1}' {2}, {3} job(s)", data.id, data.name, data.status, data.activeJobCount);
				}
				foreach (IPrinter printer in WFFactory.ObtainPrinterCollection(host).EnumeratePrinters())
				{
					Console.WriteLine("Printer {0} '{1}' queue {2}", printer.id, printer.name, printer.printQueueName);
				}
				foreach (IWFServer server in WFFactory.ObtainServerCollection(host).EnumerateServers())
				{
					Console.WriteLine("Server {0} '{1}' {2} {3}", server.id, server.name, server.processType, server.status);
				}
				int count = 0;
				// The count is passed by reference and not read afterwards.
				foreach (IWFJob job in WFFactory.ObtainJobCollection(host).EnumerateJobs(0, 0, 10, ref count))
				{
					Console.WriteLine("Job {0} '{1}' {2}", job.id, job.name, job.jobStatus);
				}

				Listener listener = new Listener(host);
				listener.SubscribeToWorkflowEvents();
				listener.SubscribeToJobEvents();
				listener.SubscribeToPercentEvents();
				// The callbacks may print while this thread waits a second before submitting.
				Thread.Sleep(1000);
				Console.WriteLine("Submitting a job:");
				WFNewJobData newJob = new WFNewJobData();
				newJob.name = "Example job " + DateTime.Now.ToString("HH:mm:ss");
				// The Example workflow exists here because of the check at the start, so
				// GetWorkflow is expected to return it.
				newJob.workflowId = workflows.GetWorkflow("Example").id;
				newJob.submitter = Environment.UserName;
				// Steps are numbered 1 and 2, preflight then print, each with empty settings.
				newJob.jobSteps = new JobStepInfo[] { new JobStepInfo(1, ProcessType.Preflight, ""), new JobStepInfo(2, ProcessType.Print, "") };
				// Jobs are created through the listener's own job collection rather than a new one
				// from WFFactory.
				IJobCollection jobs = listener.jobCollection;
				int id = jobs.CreateJob(newJob);
				// The progress filter takes the job id as an unsigned number, so only this job's
				// progress is selected.
				listener.SetPercentageFilter((uint)id);
				listener.PauseJobs(new int[] { id });
				listener.ProceedPausedJob((uint)id);
				// Reports the result Pass with a message for the job just proceeded.
				jobs.ResumeJob(id, ResultStatus.Pass, "preflight passed");
				// Gives events raised by the calls above 1.5 seconds to arrive before every
				// subscription is dropped.
				Thread.Sleep(1500);
				listener.UnsubscribeAllEvents();

				// Reads the repository settings for the given host; the next line reads them for
				// localhost so the two can be compared.
				ConfiguredRepository repository = new ConfiguredRepository(host);
				Console.WriteLine("Repository of {0}: type {1}, URL '{2}'", host, repository.Type, repository.ServerURL);
				Console.WriteLine("Repository of localhost: type {0}", new ConfiguredRepository("localhost").Type);
			}
			catch (WFSharedClientException ex)
			{
				Console.WriteLine("Workflow server: {0}", ex.Message);
				return 1;
			}

			// FTP runs only with a second argument: args[1] is the FTP host, with an optional user
			// and password after it.
			if (args.Length > 1)
			{
				string local = Path.Combine(Path.GetTempPath(), "SharedClientAPIExample.txt");
				File.WriteAllText(local, "Hello from the shared client API\n");
				FTPWrapper ftp = new FTPWrapper();
				ftp.ftpIConnect(args[1], args.Length > 2 ? args[2] : "anonymous", args.Length > 3 ? args[3] : "example@example.com");
				ftp.ftpCreateDir("example");
				ftp.ftpChangeDir("example");
				ftp.ftpPutFile(local, "upload.txt");
				// Takes the first *.txt in the remote example folder. If other text files are
				// there, it need not be upload.txt, and the get and delete below act on whichever
				// file was found.
				FileData found = ftp.ftpFirstFileData("*.txt");
				Console.WriteLine("FTP: found {0} ({1} bytes)", found.fileName, found.fileSizeLow);
				ftp.ftpGetFile(found.fileName, local + ".back");
				// Trim removes the newline written with the file.
				Console.WriteLine("FTP: got back '{0}'", File.ReadAllText(local + ".back").Trim());
				ftp.ftpDeleteFile(found.fileName);
				ftp.ftpDisconnect();
			}
			return 0;
		}
	}
}
