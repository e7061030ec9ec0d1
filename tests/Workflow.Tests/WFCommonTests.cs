/*
 * Unit tests for the workflow helper library: the file tracer and its size rollover, tag-to-value
 * substitution with string operations and a wildcard fallback, tag parsing, lookup counters, XML
 * element editing, attribute description serialization and SID byte conversion. Each test builds
 * its own objects, and TempFile gives tracer tests a fresh folder so no file carries over between
 * runs.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Obrefen.CalveLor.WFCommon;
using Obrefen.CalveLor.WFCommon.XMLIndexedValueExchange;
using Obrefen.CalveLor.WFCommonCS;
using Obrefen.CalveLor.WFDBCommon;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class WFCommonTests
    {
        /// <summary>
        /// Each call makes a new unique folder, so the returned file never exists yet.
        /// </summary>
        private static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "calvelor-wf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// The entry line records the calling method with its parameter types, so this helper's
        /// three-parameter signature, count included, is what the Verbose check expects.
        /// </summary>
        private static void Traced(TraceSwitch ts, string file, int count)
        {
            Tracer.TraceMethodEntry(ts, file);
        }

        [Fact]
        public void TracerWritesEachLineAtItsLevel()
        {
            string file = TempFile("trace.txt");
            TraceSwitch ts = new TraceSwitch("wfTestSwitch", "test");
            // At Error level, errors and exceptions are written while information and method entry
            // are dropped.
            ts.Level = TraceLevel.Error;
            Tracer.TraceError(ts, file, "disk full");
            Tracer.TraceInformation(ts, file, "not at Error");
            Tracer.TraceException(ts, file, new InvalidOperationException("boom"), "step 2");
            Traced(ts, file, 1);
            string[] lines = File.ReadAllLines(file);
            Assert.EndsWith("\t[Error]\tdisk full", lines[0]);
            Assert.Contains("\t[Exception]\tSystem.InvalidOperationException: boom", lines[1]);
            // The exception record spans several lines and ends with its context line.
            Assert.Equal("\tcontext: step 2", lines[lines.Length - 1]);
            Assert.DoesNotContain(lines, l => l.Contains("[Info]") || l.Contains("[Entry]"));

            ts.Level = TraceLevel.Verbose;
            Traced(ts, file, 1);
            // The new entry line lands right after the earlier content, at index lines.Length.
            Assert.EndsWith("\t[Entry]\tWFCommonTests.Traced(System.Diagnostics.TraceSwitch, System.String, System.Int32)", File.ReadAllLines(file)[lines.Length]);
        }

        [Fact]
        public void TracerMovesAFullFileToBak()
        {
            string file = TempFile("trace.txt");
            // A file of 2,000,001 bytes counts as full, so the next write first moves it aside.
            File.WriteAllBytes(file, new byte[2000001]);
            TraceSwitch ts = new TraceSwitch("wfTestSwitch", "test");
            ts.Level = TraceLevel.Info;
            Tracer.TraceInformation(ts, file, "next");
            // ChangeExtension turns trace.txt into trace.log.bak; the old content keeps its full
            // size there, and the fresh file holds only the new line.
            Assert.Equal(2000001, new FileInfo(Path.ChangeExtension(file, ".log.bak")).Length);
            Assert.Single(File.ReadAllLines(file));
        }

        [Fact]
        public void TagsAreReplacedByValuesWithOperationsAndWildcardLast()
        {
            ArrayList values = new ArrayList();
            values.Add(new KeyValuePair("$CSV1$", "123455"));
            values.Add(new KeyValuePair("$CSV2$", "x"));
            // The wildcard entry is listed last and answers tags with no exact match, such as
            // $CSV7$.
            values.Add(new KeyValuePair("$CSV*$", "?"));
            TagToValueTransformer transformer = new TagToValueTransformer(values, "");
            // LF(2) takes the left two characters of 123455, giving 12, and RT(2) the right two,
            // giving 55.
            Assert.Equal("<a><b>12-x-?</b><c>55</c></a>", transformer.ApplyValuesTo("<a><b>$CSV1.LF(2)$-$CSV2$-$CSV7$</b><c>$CSV1.RT(2)$</c></a>"));
            // The same tag can appear with and without an operation in one string.
            Assert.Equal("<a>12-123455</a>", transformer.ApplyValuesTo("<a>$CSV1.LF(2)$-$CSV1$</a>"));

            JobStepInfo step = new JobStepInfo(1, "<![CDATA[<m>$CSV2$</m>]]>");
            // Steps are changed in place and returned as the same objects, with CDATA content
            // substituted too.
            Assert.Same(step, transformer.ApplyValuesTo(new JobStepInfo[] { step })[0]);
            Assert.Equal("<![CDATA[<m>x</m>]]>", step.stepConfiguration);
        }

        [Fact]
        public void SampleHarnessRunsItsOwnSample()
        {
            // TransformTester runs its built-in samples; only fragments of each result are
            // checked.
            TransformTester tester = new TransformTester(null);
            string result = tester.TestTagToValue();
            Assert.Contains("first two: 126x are correct, and your last two: 55 1, and the middle   </Message>", result);
            Assert.Contains("<DestinationAddr>$CSV1$.$CSV12$CSV3$</DestinationAddr>", tester.TestValueToTag());
            Assert.Contains("<DestinationAddr>$CSV4$</DestinationAddr>", tester.TestValueToTagNoAppend());
            Assert.Contains("<IncJobSubmitDate>recipient@mail.example</IncJobSubmitDate>", tester.TestTagToValueDefaultToWild());
        }

        [Fact]
        public void TagParserValidatesOperations()
        {
            VariableValueParser right = new VariableValueParser("$CSV1.RT(2)$");
            Assert.True(right.IsValidString);
            Assert.Equal("$", right.Sentinel);
            Assert.Equal("55", right.ApplyTokenFunctionTo("123455"));
            // MID(2,3) counts from zero: characters 2 to 4 of 123455 are 3, 4 and 5.
            Assert.Equal("345", new VariableValueParser("$CSV1.MID(2,3)$").ApplyTokenFunctionTo("123455"));
            // A start past the end yields an empty string rather than an error.
            Assert.Equal("", new VariableValueParser("$CSV1.MID(15,5)$").ApplyTokenFunctionTo("123455"));
            // A non-numeric argument and a MID with only one argument both make the tag invalid.
            Assert.False(new VariableValueParser("$CSV1.LF(a)$").IsValidString);
            Assert.False(new VariableValueParser("$CSV1.MID(3)$").IsValidString);
        }

        [Fact]
        public void LookUpCounterStopsAtMaximum()
        {
            LookUpStringDefinition counter = new LookUpStringDefinition("##", "CSV", 1, 3);
            // Counting from 1 with maximum 3, the counter gives CSV2, then CSV3, then stays at
            // CSV3.
            Assert.Equal(new[] { "CSV2", "CSV3", "CSV3" }, new[] { counter.GetNextLookUpValue(), counter.GetNextLookUpValue(), counter.GetNextLookUpValue() });
            // The current value is wrapped in the sentinel on both sides.
            Assert.Equal("##CSV3##", counter.CurrentLookUpString);
            // With a key list, the next value after A is B*, and the counter then stays on the
            // last key; the trailing * marks a wildcard.
            LookUpStringDefinition keys = new LookUpStringDefinition("##", new[] { "A", "B*" });
            Assert.Equal("B*", keys.GetNextLookUpValue());
            Assert.Equal("B*", keys.GetNextLookUpValue());
            Assert.True(keys.HasWild);
        }

        [Fact]
        public void ValueIsAppendedOrSetOnEveryNamedElement()
        {
            CommonAddValueToXmlTag append = new CommonAddValueToXmlTag("<a><b>x</b><c><b>z</b></c></a>", "y");
            // Appending reaches every b element, nested ones included.
            Assert.Equal("<a><b>xy</b><c><b>zy</b></c></a>", append.ApplyTagTo("b"));
            CommonAddValueToXmlTag replace = new CommonAddValueToXmlTag("<a><b>x</b><c>w</c></a>", "y");
            // Passing 0 switches from appending to replacing the element's text.
            replace.SetAppendToExisting(0);
            Assert.Equal("<a><b>y</b><c>y</c></a>", replace.ApplyTagTo(new[] { "b", "c" }));
        }

        [Fact]
        public void AttributeDefinitionsSerializeAndFormat()
        {
            AttributeDefinitionCollection list = new AttributeDefinitionCollection();
            list.Add(new AttributeDefinition("k1", "Copies", "2"));
            list.Add(new AttributeDefinition("k2", "", "A4", "MN1"));
            string xml = list.Serialize();
            // Outer and inner elements share the name AttributeDescription, and MNString is
            // written only for the four-argument entry.
            Assert.Equal("<AttributeDescription><AttributeDescription><key>k1</key><name>Copies</name><value>2</value></AttributeDescription>"
                + "<AttributeDescription><key>k2</key><name></name><value>A4</value><MNString>MN1</MNString></AttributeDescription></AttributeDescription>", xml);
            Assert.Equal("\nCopies:       2\nCopies\nA4\n", AttributeDescriptions.FormatAttributeDescritions(xml));
        }

        [Fact]
        public void SidBytesBecomeTheSidString()
        {
            SIDUtils sid = new SIDUtils();
            Assert.Equal("S-1-5-32-544", sid.ConvertByteToStringSid(new byte[] { 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0, 0x20, 2, 0, 0 }));
            // An array four bytes shorter gives an empty string instead of throwing.
            Assert.Equal("", sid.ConvertByteToStringSid(new byte[] { 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0 }));
        }
    }
}
