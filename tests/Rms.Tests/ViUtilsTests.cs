/*
 * Builds a small .vpc zip holding a project.vpf manifest and job.ps. It then adds, replaces and
 * reads back the print instruction through ViUtils, and checks that a container whose manifest
 * lacks a submission is refused.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Obrefen.CalveLor.Rms;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class ViUtilsTests
    {
        private static string Container(string dir, string manifest)
        {
            // Always named job.vpc inside dir, so each test uses a folder of its own. The manifest
            // text is written as given.
            string vpc = Path.Combine(dir, "job.vpc");
            using (ZipArchive zip = new ZipArchive(File.Create(vpc), ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("project.vpf").Open()))
                {
                    w.Write(manifest);
                }
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("job.ps").Open()))
                {
                    w.Write("%!PS");
                }
            }
            return vpc;
        }

        [Fact]
        public void PrintInstructionIsAddedReplacedAndReadBack()
        {
            string dir = Path.Combine(TestInstall.Folder, "vi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string vpc = Container(dir, "PROJECT_TYPE_PS\njob.ps\tps\tRESOURCE_SCOPE_PROJECT\t1\t-1\t0\tapplication/postscript\n");
            string ticket = Path.Combine(dir, "ticket.xpf");
            File.WriteAllText(ticket, "<xpif/>");
            using (Stream empty = File.OpenRead(vpc))
            {
                // A container with no print instruction yet gives an empty string.
                Assert.Equal(string.Empty, ViUtils.GetPrintInstruction(empty));
            }

            // The path overload adds ticket.xpf to the container file itself. The stream overload
            // instead returns a FileStream holding the new instruction, which GetPrintInstruction
            // reads back as a path to a file.
            ViUtils.AddPrintInstruction(vpc, ticket);
            NamedStream added;
            using (Stream s = File.OpenRead(vpc))
            {
                added = ViUtils.GetPrintInstructionStream(s);
            }
            Assert.Equal("ticket.xpf", Path.GetFileName(added.Name));
            Assert.Equal("<xpif/>", new StreamReader(added.Stream).ReadToEnd());

            FileStream replaced;
            using (Stream s = File.OpenRead(vpc))
            {
                replaced = ViUtils.AddPrintInstruction(s, new MemoryStream(Encoding.UTF8.GetBytes("<jdf/>")), "new.jdf");
            }
            string file = ViUtils.GetPrintInstruction(replaced);
            Assert.Equal("new.jdf", Path.GetFileName(file));
            Assert.Equal("<jdf/>", File.ReadAllText(file));
        }

        [Fact]
        public void ContainerWithoutSubmissionIsRefused()
        {
            string dir = Path.Combine(TestInstall.Folder, "vi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // This manifest differs from the first test's only in its fourth field, 0 instead of
            // 1, and that is enough for ViUtils to raise VIPP_SingleSubmissionInstance.
            string vpc = Container(dir, "PROJECT_TYPE_PS\njob.ps\tps\tRESOURCE_SCOPE_PROJECT\t0\t-1\t0\tapplication/postscript\n");
            ConnectorException e = Assert.Throws<ConnectorException>(() => ViUtils.AddPrintInstruction(vpc, vpc));
            Assert.Equal(ErrorCode.VIPP_SingleSubmissionInstance, e.GetConnectorErrorCode());
        }
    }
}
