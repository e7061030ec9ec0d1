/*
 * Checks the workflow string table and a few helper types. CommonStrings texts are compared with
 * entries read straight from the WFDBCommon resources, and fixed English expectations pin the
 * wording each job and task status gets for each process type. The remaining tests cover joining
 * print statuses, the dynamic workflow display name, and XML round trips of a Hashtable and of the
 * external process configuration.
 */
using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Xml.Serialization;
using Obrefen.CalveLor.WFDBCommon;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class WFDBCommonTests
    {
        // The texts as the string table holds them, to check which key each list entry uses.
        private static readonly ResourceManager table = new ResourceManager("WFDBCommon.WFDBCommon", typeof(CommonStrings).Assembly);

        public WFDBCommonTests()
        {
            // CommonStrings reads the install folder when it is first used; Mono may run its type
            // initializer as soon as a method naming it is compiled.
            string unused = TestInstall.Folder;
        }

        private static CommonStrings Strings()
        {
            // Every test works on the one shared static instance rather than building its own.
            return CommonStrings.ms_commonStrings;
        }

        private static string T(string key)
        {
            return table.GetString(key);
        }

        [Fact]
        public void StatusTextsLineUpWithEveryProcessTypeAndJobStatus()
        {
            CommonStrings cs = Strings();
            foreach (ProcessType p in Enum.GetValues(typeof(ProcessType)))
            {
                // A failed task reads as the failed prefix, one space, then the text stored under
                // ProcessType plus the enum name.
                Assert.Equal(T("FailedInString") + " " + T("ProcessType" + p), cs.GetTaskStatusText(ResultStatus.Fail, p));
            }
            foreach (JobStatus s in Enum.GetValues(typeof(JobStatus)))
            {
                if (s == JobStatus.NoChange)
                {
                    continue;
                }
                // GetString returns null for a missing key, so the coalescing tries JobStatus plus
                // the name, then the bare name, then the name plus String, and uses whichever key
                // the table holds.
                string text = T("JobStatus" + s) ?? T(s.ToString()) ?? T(s + "String");
                // The array is indexed by the enum's integer value, so its order must follow the
                // JobStatus values.
                Assert.Equal(text, cs.m_JobStatusStrings[(int)s]);
                Assert.False(string.IsNullOrEmpty(cs.GetJobStatusText(s, ProcessType.Save)));
            }
            // Backslashes in the stored path become the platform separator, so the comparison also
            // holds where that separator is a forward slash.
            Assert.Equal(Path.Combine(TestInstall.Folder, "MOESHotFolder"), cs.m_MOESDefaultHotfolderPathString.Replace('\\', Path.DirectorySeparatorChar));
        }

        [Fact]
        public void StatusTextRulesFollowProcessType()
        {
            CommonStrings cs = Strings();
            // The same status is worded differently depending on process type. Held means
            // attention required for Notification but a pause for Save.
            Assert.Equal("Attention required", cs.GetJobStatusText(JobStatus.Held, ProcessType.Notification));
            Assert.Equal("Job paused", cs.GetJobStatusText(JobStatus.Held, ProcessType.Save));
            Assert.Equal("Attention required", cs.GetJobStatusText(JobStatus.Acquired, ProcessType.Review));
            Assert.Equal("Submitting to Print", cs.GetJobStatusText(JobStatus.Running, ProcessType.Print));
            Assert.Equal("Sending email notification", cs.GetJobStatusText(JobStatus.Running, ProcessType.Notification));
            Assert.Equal("Waiting for Crop", cs.GetJobStatusText(JobStatus.Waiting, ProcessType.Crop));
            Assert.Equal("Attention required in Insert Pages", cs.GetJobStatusText(JobStatus.AttentionRequired, ProcessType.InsertPages));
            Assert.Equal("Joined", cs.GetJobStatusText(JobStatus.Joined, ProcessType.Print));
            Assert.Equal("Attention required for Notification", cs.GetTaskStatusText(ResultStatus.Pending, ProcessType.Notification));
            Assert.Equal("Attention required for Review", cs.GetTaskStatusText(ResultStatus.Unknown, ProcessType.Review));
            Assert.Equal("Processing in Cover", cs.GetTaskStatusText(ResultStatus.Unknown, ProcessType.Cover));
            // For Branch the expected text is a single space before the process name, with no
            // prefix text.
            Assert.Equal(" Save", cs.GetTaskStatusText(ResultStatus.Branch, ProcessType.Save));
        }

        [Fact]
        public void PrintStatusJoinsServersSkipsJobsWithoutIdAndMarksUnreadable()
        {
            DeviceJobData[] jobs = new DeviceJobData[3];
            for (int i = 0; i < jobs.Length; i++)
            {
                jobs[i] = new DeviceJobData();
            }
            jobs[0].deviceJobId = ""; jobs[0].serverName = "C";
            jobs[1].deviceJobId = "7"; jobs[1].serverName = "A"; jobs[1].status = DeviceJobStatus.Printing;
            jobs[2].deviceJobId = "-1"; jobs[2].serverName = "B";
            // C is skipped for its empty id, A shows its status, and B with id -1 shows the
            // unavailable text. Entries read as server, colon, status, joined by a comma and space
            // in array order.
            Assert.Equal("A: Printing, B: Print status unavailable", Strings().GetJobPrintStatusText(jobs));
            Assert.Equal("Offline", Strings().GetDeviceStatusText(DeviceStatus.Stopped));
        }

        [Fact]
        public void DynamicWorkflowShowsItsDisplayName()
        {
            Strings();
            WorkflowData wf = new WorkflowData();
            // displayName is derived from name, so setting name to the dynamic workflow name is
            // enough to get the readable label.
            wf.name = WorkflowData.GetDynamicWorkflowName();
            Assert.Equal("Dynamic Workflow", wf.displayName);
            Assert.True(WorkflowData.IsDynamicWorkflowDisplayName(wf.displayName));
            Assert.False(WorkflowData.IsDynamicWorkflowDisplayName(""));
            wf.name = "Print";
            Assert.Equal("Print", wf.displayName);
        }

        [Fact]
        public void HashtableRoundTripsThroughXmlWithStringKeys()
        {
            Hashtable ht = new Hashtable();
            ht["a"] = 1;
            // The integer key 2 comes back as the string "2", while the int value 1 still compares
            // equal to 1 after the round trip.
            ht[2] = "x";
            Hashtable back = DictionarySerializer.StringToHashtable(DictionarySerializer.HashtableToString(ht));
            Assert.Equal(2, back.Count);
            Assert.Equal(1, back["a"]);
            Assert.Equal("x", back["2"]);
        }

        [Fact]
        public void ExternalProcessConfigurationRoundTripsThroughXml()
        {
            Config config = new Config();
            config.name = "stamp";
            config.scriptPath = @"c:\scripts\stamp.cmd";
            config.timeout = 30;
            config.metaDataOption = true;
            Node node = new Node();
            node.name = "Stamp";
            node.Config = new Config[] { config };
            ExternalProcess ep = new ExternalProcess();
            ep.Node = new Node[] { node };

            // The serializer writes into a StringWriter and reads that same text back, so each
            // asserted field must be one it both writes and restores.
            XmlSerializer xs = new XmlSerializer(typeof(ExternalProcess));
            StringWriter sw = new StringWriter();
            xs.Serialize(sw, ep);
            ExternalProcess back = (ExternalProcess)xs.Deserialize(new StringReader(sw.ToString()));
            Assert.Equal("Stamp", back.Node[0].name);
            Assert.Equal(@"c:\scripts\stamp.cmd", back.Node[0].Config[0].scriptPath);
            Assert.Equal(30, back.Node[0].Config[0].timeout);
            Assert.True(back.Node[0].Config[0].metaDataOption);
        }
    }
}
