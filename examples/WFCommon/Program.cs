/*
 * Exercises the workflow helpers around one trace file, taken from the first argument or the temp
 * folder. Entry, information, exception and exit records are written in that order, and the file
 * is printed at the end. In between, $CSVn$ tags in a notification step's settings are filled from
 * key/value pairs and an extra address is appended to a To tag. Attribute descriptions are
 * formatted, job and task status texts are shown, a Hashtable makes a round trip through XML and
 * the user's SID is printed.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Obrefen.CalveLor.WFCommon;
using Obrefen.CalveLor.WFCommon.XMLIndexedValueExchange;
using Obrefen.CalveLor.WFCommonCS;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.Examples
{
    /// <summary>
    ///   Uses the workflow helpers as a workflow client does: traces to a file, fills the $CSVn$
    ///   tags of a task's settings, formats attribute descriptions, shows job and task status
    ///   texts and keeps a table as XML.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string trace = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "WFCommonExample.log");
            TraceSwitch ts = new TraceSwitch("wfExampleSwitch", "WFCommon example");
            // The level is set in code to Verbose, the highest TraceLevel, so the switch does not
            // depend on a configuration entry.
            ts.Level = TraceLevel.Verbose;
            Tracer.TraceMethodEntry(ts, trace);
            Console.WriteLine("Install folder: {0} (version {1})", InstallerSettings.GetInstallDir(), InstallerSettings.GetInstallVersionString());

            ArrayList values = new ArrayList();
            values.Add(new KeyValuePair("$CSV1$", "Brochure-2024"));
            values.Add(new KeyValuePair("$CSV2$", "printer@example.com"));
            values.Add(new KeyValuePair("$CSV*$", ""));
            string settings = "<MailParams><To>$CSV2$</To><Subject>Job $CSV1.LF(8)$ year $CSV1.RT(4)$ $CSV9$</Subject></MailParams>";
            // The step gets the settings wrapped in a CDATA section; the plain string is kept for
            // the To example below.
            JobStepInfo step = new JobStepInfo(1, ProcessType.Notification, "<![CDATA[" + settings + "]]>");
            // Changes the step in place; the filled settings are read back from stepConfiguration.
            new TagToValueTransformer(values, "").ApplyValuesTo(step);
            Console.WriteLine("Task settings: {0}", step.stepConfiguration);
            // Strings are immutable, so settings here still holds the unfilled $CSV2$ tag, and the
            // address is appended to that text.
            Console.WriteLine("With copy: {0}", new CommonAddValueToXmlTag(settings, ";office@example.com").ApplyTagTo("To"));
            Tracer.TraceInformation(ts, trace, "settings filled for step " + step.stepNumber);

            AttributeDefinitionCollection attributes = new AttributeDefinitionCollection();
            attributes.Add(new AttributeDefinition("copies", "Copies", "2"));
            attributes.Add(new AttributeDefinition("media", "Paper", "A4"));
            // The attributes are serialized first and the formatter works on that serialized
            // string.
            Console.WriteLine("Attributes:{0}", AttributeDescriptions.FormatAttributeDescritions(attributes.Serialize()));

            // A shared static instance supplies all the status texts below.
            CommonStrings texts = CommonStrings.ms_commonStrings;
            Console.WriteLine("Job: {0}", texts.GetJobStatusText(JobStatus.Running, ProcessType.Print));
            Console.WriteLine("Job: {0}", texts.GetJobStatusText(JobStatus.Waiting, ProcessType.Imposition));
            Console.WriteLine("Task: {0}", texts.GetTaskStatusText(ResultStatus.Fail, ProcessType.Preflight));
            Console.WriteLine("Task: {0}", texts.GetTaskStatusText(ResultStatus.Pending, ProcessType.Notification));
            Console.WriteLine("Output: {0}, {1}", texts.GetOutputText(3), texts.GetCollationText(1));

            Hashtable table = new Hashtable();
            table["copies"] = 2;
            table["duplex"] = true;
            string xml = DictionarySerializer.HashtableToString(table);
            Hashtable back = DictionarySerializer.StringToHashtable(xml);
            // The type name shows what type the value has after the XML round trip; a missing key
            // would make GetType throw on null.
            Console.WriteLine("Table back from XML: copies={0} ({1}), duplex={2}", back["copies"], back["copies"].GetType().Name, back["duplex"]);

            try
            {
                // The exception is thrown and caught so that TraceException gets a real exception
                // with a stack trace.
                throw new IOException("spool folder is full");
            }
            catch (IOException e)
            {
                Tracer.TraceException(ts, trace, e, "example");
            }
            // The exit record is written before the trace file is read back below.
            Tracer.TraceMethodExit(ts, trace);
            Console.WriteLine("SID of {0}: \"{1}\"", Environment.UserName, new SIDUtils().GetSidString(Environment.UserName));
            Console.WriteLine("Trace file {0}:", trace);
            Console.Write(File.ReadAllText(trace));
            return 0;
        }
    }
}
