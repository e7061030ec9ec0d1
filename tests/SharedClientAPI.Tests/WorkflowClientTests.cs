/*
 * Tests the workflow client API against the workflow server program. WorkflowServer starts the
 * server once per class, together with one RecordingListener that subscribes to every event group.
 * Before starting the server, the fixture writes its registry values and tries both the listener
 * and the factory while nothing is listening, keeping both outcomes for the tests. Tests drive the
 * server through WFFactory collections or the listener's own job controls. Each event the server
 * sends back reaches a handler override that records one line of text, and the tests poll for the
 * line they expect. Because server and listener are shared, jobs and workflows made by one test
 * stay visible to the others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using Obrefen.CalveLor.SharedClientAPI;
using Obrefen.CalveLor.WFDBCommon;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
	/// <summary>
	/// A listener as a client program writes one: it names the server in cfgParms and notes every
	/// handler call as a line of text.
	/// </summary>
	public class RecordingListener : WFClientEventData
	{
		/// <summary>
		/// Lines in arrival order; locked in both Note and Events so a read never overlaps an add.
		/// </summary>
		private readonly List<string> m_events = new List<string>();

		/// <summary>
		/// Sets the two server endpoints in cfgParms to tcp URLs on the given port; only the host
		/// goes to the base constructor.
		/// </summary>
		public RecordingListener(string host, int port) : base(host)
		{
			cfgParms = new Hashtable();
			cfgParms["WFDBServerURL"] = "tcp://127.0.0.1:" + port + "/wfdbserver";
			cfgParms["WFTaskMgrURL"] = "tcp://127.0.0.1:" + port + "/wftaskmgr";
		}

		private void Note(string line)
		{
			lock (m_events)
			{
				m_events.Add(line);
			}
		}

		public string[] Events(string prefix)
		{
			lock (m_events)
			{
				// Returns a copy of the matching lines, so callers can enumerate it after the lock
				// is released.
				return m_events.Where(e => e.StartsWith(prefix)).ToArray();
			}
		}

		public bool WaitFor(string line)
		{
			// Polls for about ten seconds (100 tries, 100 ms apart) for an exact line, using the
			// line itself as the prefix filter, and returns whether it arrived.
			for (int i = 0; i < 100 && !Events(line).Contains(line); i++)
			{
				Thread.Sleep(100);
			}
			return Events(line).Contains(line);
		}

		public override void OnEventNewWorkflowAvailable(WorkflowData data) { Note("NewWorkflow " + data.name); }
		public override void OnEventWorkflowUpdate(WorkflowData data, WFEventSubType subType) { Note("WorkflowUpdate " + data.name + " " + subType); }
		/// <summary>
		/// Records both the announced length and the actual array length, so a full chunk of 50
		/// reads "InitRange 50 50".
		/// </summary>
		public override void OnEventNewJobInitRange(IWFJob[] data, int start, int length) { Note("InitRange " + length + " " + data.Length); }
		public override void OnEventJobStatusUpdate(WFJobData data) { Note("JobStatus " + data.name + " " + data.jobStatus); }
		public override void OnEventAdvanceToNextTask(WFJobData data) { Note("Advance " + data.name + " " + data.stepNumber + " " + data.previousStepStatus); }
		public override void OnEventDeleteJobRequest(WFJobData data) { Note("DeleteJob " + data.name); }
		/// <summary>
		/// Lines read "Progress job task percent", the form the progress test matches.
		/// </summary>
		public override void OnEventTaskPercentageDone(PercentInfo data) { Note("Progress " + data.dwJobId + " " + data.dwTaskId + " " + data.dwProgress); }
		public override void OnEventNewPrinterAvailable(PrinterData data) { Note("NewPrinter " + data.name); }
		public override void OnEventPausedHotFolder(WFHotFolderData data) { Note("HotFolderPaused " + data.fullPath); }
		public override void OnEventMonitorStatusUpdate(MonitorStatus newStatus) { Note("Monitor " + newStatus); }
		public override void OnEventMonitorIntervalUpdate(int newInterval) { Note("Interval " + newInterval); }
		public override void OnEventServerPublishProcessTypeUpdate(ProcessTypeState data) { Note("ProcessType " + data.processType + " " + data.status); }

		public override void OnEventNewJobAvailable(WFJobData data) { Note("NewJob " + data.name); }
	}

	/// <summary>
	/// The workflow server stand-in on a free loopback port, and one listener subscribed to it (one
	/// per process, as the client API allows). Before the server starts, the listener tries to
	/// subscribe and the factory to reach the server; both outcomes are kept for the tests.
	/// </summary>
	public sealed class WorkflowServer : IDisposable
	{
		public const string Host = "127.0.0.1";
		public readonly int Port;
		public readonly RecordingListener Listener;
		public readonly bool SubscribedBeforeStart;
		public readonly Exception ErrorBeforeStart;
		private readonly Process m_server;

		public WorkflowServer()
		{
			// the test's own registry and install folder first; the server started below shares them
			string install = TestInstall.Folder;
			// Written before the factory or the server is touched. The repository test later
			// expects this URL back, along with the RMS type.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Obrefen\Documents On Demand\CurrentVersion\Installation"))
			{
				key.SetValue("RepositoryAccessMethod", 1, RegistryValueKind.DWord);
				key.SetValue("DefaultRmsServerUrl", "http://127.0.0.1:8090/RepositoryService.asmx");
			}
			Port = FreePort();
			Listener = new RecordingListener(Host, Port);
			// With nothing listening yet, subscribing returns false and obtaining the system
			// object throws. Both results are kept for the tests to assert rather than failing the
			// fixture.
			SubscribedBeforeStart = Listener.SubscribeToWorkflowEvents();
			ErrorBeforeStart = Record.Exception(() => WFFactory.ObtainWFSystem(Host));
			// WFDBServer.exe sits in the test output folder and takes the port as its one
			// argument.
			m_server = StartAndWait("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WFDBServer.exe") + "\" " + Port, Port);
			// Subscribes again now that the server is up, this time to each of the six event
			// groups.
			Listener.SubscribeToWorkflowEvents();
			Listener.SubscribeToJobEvents();
			Listener.SubscribeToPercentEvents();
			Listener.SubscribeToHotFolderEvents();
			Listener.SubscribeToPrinterEvents();
			Listener.SubscribeToServerEvents();
		}

		public static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public static Process StartAndWait(string program, string arguments, int port)
		{
			// Starts the program without the shell, then tries to connect up to 100 times, 100 ms
			// apart. The process is returned whether or not the port ever opened, and the caller
			// owns it.
			Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient(Host, port).Close();
					break;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			return process;
		}

		public void Dispose()
		{
			// Unsubscribes while the server is still running, then kills the server and waits for
			// it to exit.
			Listener.UnsubscribeAllEvents();
			m_server.Kill();
			m_server.WaitForExit();
		}
	}

	public class WorkflowClientTests : IClassFixture<WorkflowServer>
	{
		private const string Host = WorkflowServer.Host;
		private readonly WorkflowServer m_server;
		private readonly RecordingListener m_listener;

		public WorkflowClientTests(WorkflowServer server)
		{
			m_server = server;
			m_listener = server.Listener;
		}

		/// <summary>
		/// Creates a two-step job, Preflight then Print, through a fresh job collection and returns
		/// its id; ListenerControlsJobs and the progress test rely on step 2 existing.
		/// </summary>
		private int CreateJob(string name)
		{
			WFNewJobData job = new WFNewJobData();
			job.name = name;
			job.jobSteps = new JobStepInfo[] { new JobStepInfo(1, ProcessType.Preflight, ""), new JobStepInfo(2, ProcessType.Print, "") };
			return WFFactory.ObtainJobCollection(Host).CreateJob(job);
		}

		[Fact]
		public void FactoryHandsOutTheServersCollections()
		{
			// The exception kept from the attempt made before the server started.
			Assert.IsType<WFSharedClientException>(m_server.ErrorBeforeStart);
			IWorkflowCollection workflows = WFFactory.ObtainWorkflowCollection(Host);
			int id = workflows.CreateWorkflow("Factory workflow", "<Workflow/>");
			Assert.Contains(workflows.EnumerateWorkflows(), w => w.GetProperties().id == id && w.GetProperties().name == "Factory workflow");
			// The spool directory the server reports is the spool folder under the install folder
			// the test also uses.
			Assert.Equal(Path.Combine(TestInstall.Folder, "spool"), WFFactory.ObtainWFSystem(Host).GetValue(WFSystemType.SpoolDirectory));
		}

		[Fact]
		public void ListenerReceivesTheServersEvents()
		{
			Assert.False(m_server.SubscribedBeforeStart);
			int wf = WFFactory.ObtainWorkflowCollection(Host).CreateWorkflow("Event workflow", "<Workflow/>");
			WFFactory.ObtainWorkflowCollection(Host).GetWorkflow(wf).RenameWorkflow("Renamed workflow");
			CreateJob("Event job");
			PrinterData printer = new PrinterData();
			printer.name = "Event printer";
			WFFactory.ObtainPrinterCollection(Host).CreatePrinter(printer);
			// All four actions run before any check, and each WaitFor polls on its own.
			Assert.True(m_listener.WaitFor("NewWorkflow Event workflow"));
			Assert.True(m_listener.WaitFor("WorkflowUpdate Renamed workflow UpdateName"));
			Assert.True(m_listener.WaitFor("NewJob Event job"));
			Assert.True(m_listener.WaitFor("NewPrinter Event printer"));
		}

		[Fact]
		public void EventsOfEveryPayloadTypeFindTheirHandler()
		{
			WFHotFolderData folder = new WFHotFolderData();
			folder.fullPath = "/hot/payload";
			IHotFolderCollection folders = WFFactory.ObtainHotFolderCollection(Host);
			folders.PauseResumeHotFolder(folders.CreateHotFolder(folder).id, true);
			IWFSystem system = WFFactory.ObtainWFSystem(Host);
			// Each call triggers a different kind of event. The expected lines follow the handler
			// formats: hot-folder path, monitor status, interval, and process type with its
			// status.
			system.SetMonitorStatus(MonitorStatus.PauseAll);
			system.SetMonitorInterval(42);
			WFServerData server = new WFServerData();
			server.processType = ProcessType.Save;
			WFFactory.ObtainServerCollection(Host).CreateServer(server);
			WFFactory.ObtainServerCollection(Host).OnlineServers(ProcessType.Save, true);
			Assert.True(m_listener.WaitFor("HotFolderPaused /hot/payload"));
			Assert.True(m_listener.WaitFor("Monitor PauseAll"));
			Assert.True(m_listener.WaitFor("Interval 42"));
			Assert.True(m_listener.WaitFor("ProcessType Save Online"));
		}

		[Fact]
		public void ListenerControlsJobs()
		{
			int id = CreateJob("Controlled job");
			// Pausing reports Held and proceeding reports Waiting. Failing the paused job advances
			// it to step 2 with Fail as the previous status, and deleting it fires DeleteJob and
			// makes GetJob return null.
			m_listener.PauseJobs(new int[] { id });
			Assert.True(m_listener.WaitFor("JobStatus Controlled job Held"));
			m_listener.ProceedPausedJob((uint)id);
			Assert.True(m_listener.WaitFor("JobStatus Controlled job Waiting"));
			m_listener.FailPausedJob((uint)id, "rejected");
			Assert.True(m_listener.WaitFor("Advance Controlled job 2 Fail"));
			m_listener.DeleteJobs(new int[] { id });
			Assert.True(m_listener.WaitFor("DeleteJob Controlled job"));
			Assert.Null(m_listener.jobCollection.GetJob(id));
		}

		[Fact]
		public void ProgressReachesOnlyTheFilteredJob()
		{
			int other = CreateJob("Unwatched job");
			int id = CreateJob("Watched job");
			// The filter selects the watched job. Both jobs are then resumed with Pass, but only
			// the watched one may report progress.
			m_listener.SetPercentageFilter((uint)id);
			m_listener.jobCollection.ResumeJob(other, ResultStatus.Pass, "");
			m_listener.jobCollection.ResumeJob(id, ResultStatus.Pass, "");
			Assert.True(m_listener.WaitFor("Progress " + id + " 2 0"));
			// Exactly two lines, in order: step 1 at 100 and step 2 at 0. The trailing space in
			// the prefix keeps job 12 from matching the lines of job 123.
			Assert.Equal(new string[] { "Progress " + id + " 1 100", "Progress " + id + " 2 0" }, m_listener.Events("Progress " + id + " "));
			Assert.Empty(m_listener.Events("Progress " + other + " "));
		}

		[Fact]
		public void ALaterListenerGetsTheJobsInChunksOfFifty()
		{
			// 51 jobs, one more than a full chunk. The total below also counts jobs left by other
			// tests, since the server is shared.
			for (int i = 0; i < 51; i++)
			{
				CreateJob("Chunk job " + i);
			}
			int total = m_listener.jobCollection.GetNumJobs();
			// A second listener on the same server, subscribed only to job events, receives the
			// existing jobs as InitRange calls.
			RecordingListener later = new RecordingListener(Host, m_server.Port);
			try
			{
				later.SubscribeToJobEvents();
				// Waits up to about ten seconds for the announced lengths to add up to the total.
				for (int i = 0; i < 100 && later.Events("InitRange").Sum(e => int.Parse(e.Split(' ')[1])) < total; i++)
				{
					Thread.Sleep(100);
				}
				string[] chunks = later.Events("InitRange");
				// The first chunk holds 50 jobs with a matching array length, and all chunks
				// together cover every job; with 51 jobs in all, the remaining chunks add up to 1.
				Assert.Equal("InitRange 50 50", chunks[0]);
				Assert.Equal(total, chunks.Sum(e => int.Parse(e.Split(' ')[1])));
			}
			finally
			{
				// Unsubscribing in finally stops the later listener's subscription even when an
				// assertion fails.
				later.UnsubscribeAllEvents();
			}
		}

		[Fact]
		public void RepositoryIsAskedOfARemoteHostOnly()
		{
			// "127.1" gives the RMS type and the URL the fixture wrote to the registry, while
			// "localhost" gives the file-system type.
			ConfiguredRepository remote = new ConfiguredRepository("127.1");
			Assert.Equal((int)ConfiguredRepository.RepoType.RMS, remote.Type);
			Assert.Equal("http://127.0.0.1:8090/RepositoryService.asmx", remote.ServerURL);
			Assert.Equal((int)ConfiguredRepository.RepoType.FILESYSTEM, new ConfiguredRepository("localhost").Type);
		}
	}
}
