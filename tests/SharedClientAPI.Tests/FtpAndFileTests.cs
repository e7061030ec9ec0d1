/*
 * Tests the FTP wrapper against a local FTP server, and the file helpers against temporary
 * folders. FtpServer starts the server once per test class on a free port, reusing
 * WorkflowServer's port and start-up helpers, and deletes the folder it serves on disposal.
 * FtpTests and FileUtilTests each make their own local folder per test and delete it in Dispose.
 * The FTP tests check uploads by looking straight into the server's folder, and the failure test
 * reads the error number each exception carries in its message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Obrefen.CalveLor.SharedClientAPI;
using Obrefen.CalveLor.SharedClientAPI.Utils;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
	/// <summary>
	/// Debian's pyftpdlib on a free loopback port, user "user"/"pass", serving a temporary folder.
	/// </summary>
	public sealed class FtpServer : IDisposable
	{
		/// <summary>
		/// A unique folder per fixture, served as the FTP root, so tests can read uploads directly
		/// from disk.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "calvelor-ftp-" + Guid.NewGuid().ToString("N"));
		public readonly string Host;
		private readonly Process m_process;

		public FtpServer()
		{
			Directory.CreateDirectory(Root);
			int port = WorkflowServer.FreePort();
			Host = "127.0.0.1:" + port;
			// Falls back to python3 on the PATH when the usual system path is absent.
			string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
			// pyftpdlib listens on loopback only, on this port, with write access (-w), one user
			// and password, and the folder above as its root. StartAndWait returns once the port
			// accepts a connection, or after about ten seconds.
			m_process = WorkflowServer.StartAndWait(python, "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -u user -P pass -d \"" + Root + "\"", port);
		}

		public void Dispose()
		{
			// Waits for the killed process to end before its folder is deleted.
			m_process.Kill();
			m_process.WaitForExit();
			Directory.Delete(Root, true);
		}
	}

	public class FtpTests : IClassFixture<FtpServer>, IDisposable
	{
		private readonly FtpServer m_server;
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own local folder, which
		/// Dispose removes.
		/// </summary>
		private readonly string m_local = Path.Combine(Path.GetTempPath(), "calvelor-ftp-local-" + Guid.NewGuid().ToString("N"));

		public FtpTests(FtpServer server)
		{
			m_server = server;
			Directory.CreateDirectory(m_local);
		}

		public void Dispose()
		{
			Directory.Delete(m_local, true);
		}

		[Fact]
		public void FilesGoUpAndComeBack()
		{
			File.WriteAllText(Path.Combine(m_local, "a.txt"), "ftp content");
			FTPWrapper ftp = new FTPWrapper();
			ftp.ftpIConnect(m_server.Host, "user", "pass");
			Assert.True(ftp.ftpIConnected());
			ftp.ftpCreateDir("jobs");
			ftp.ftpChangeDir("jobs");
			ftp.ftpPutFile(m_local + "\\a.txt", "a.txt");
			Assert.Equal("ftp content", File.ReadAllText(Path.Combine(m_server.Root, "jobs", "a.txt")));
			Assert.Equal("a.txt", ftp.ftpFirstFile("*.txt"));
			// 11 is the byte length of "ftp content".
			Assert.Equal(11u, ftp.ftpFirstFileData("a.txt").fileSizeLow);
			ftp.ftpGetFile("a.txt", m_local + "\\b.txt");
			Assert.Equal("ftp content", File.ReadAllText(Path.Combine(m_local, "b.txt")));
			ftp.ftpDeleteFile("a.txt");
			Assert.False(File.Exists(Path.Combine(m_server.Root, "jobs", "a.txt")));
			ftp.ftpDisconnect();
			// After disconnecting, asking whether the wrapper is connected throws rather than
			// returning false.
			Assert.ThrowsAny<Exception>(() => ftp.ftpIConnected());
		}

		[Fact]
		public void FailuresThrowWithTheirErrorNumber()
		{
			FTPWrapper refused = new FTPWrapper();
			// A wrong password fails at connect time, with 12014 in the message.
			Assert.Contains("error value: 12014", Assert.ThrowsAny<Exception>(() => refused.ftpIConnect(m_server.Host, "user", "wrong")).Message);
			FTPWrapper ftp = new FTPWrapper();
			ftp.ftpIConnect(m_server.Host, "user", "pass");
			// a refusal by the server (12003) is reported with the server's own reply code
			Assert.Contains("error value: 550", Assert.ThrowsAny<Exception>(() => ftp.ftpChangeDir("missing")).Message);
			Assert.Contains("error value: 18", Assert.ThrowsAny<Exception>(() => ftp.ftpFirstFile("*.none")).Message);
			// The trailing space keeps "error value: 2" from matching a longer number that starts
			// with 2.
			Assert.Contains("error value: 2 ", Assert.ThrowsAny<Exception>(() => ftp.ftpPutFile(m_local + "\\absent.txt", "x.txt")).Message);
			ftp.ftpDisconnect();
		}
	}

	public class FileUtilTests : IDisposable
	{
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "calvelor-files-" + Guid.NewGuid().ToString("N"));

		public FileUtilTests()
		{
			Directory.CreateDirectory(m_dir);
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		[Fact]
		public void DirectoryTreesAreCopiedAndDeleted()
		{
			string src = Path.Combine(m_dir, "src");
			Directory.CreateDirectory(Path.Combine(src, "sub"));
			// A 1300-byte random file at the top and a small file in a subfolder check that both
			// top-level files and nested folders are copied.
			byte[] big = new byte[1300];
			new Random(1).NextBytes(big);
			File.WriteAllBytes(Path.Combine(src, "big.bin"), big);
			File.WriteAllText(Path.Combine(src, "sub", "small.txt"), "small");
			string dst = Path.Combine(m_dir, "dst");
			FileSystemOps.copyDirectory(src, dst);
			Assert.Equal(big, File.ReadAllBytes(Path.Combine(dst, "big.bin")));
			Assert.Equal("small", File.ReadAllText(Path.Combine(dst, "sub", "small.txt")));
			FileSystemOps.deleteDirectory(dst);
			Assert.False(Directory.Exists(dst));
		}

		[Fact]
		public void ListsAndTicketCopiesAreRead()
		{
			string list = Path.Combine(m_dir, "files.xfl");
			// Each line keeps only the text before its ',' or ';': "a.pdf,1" gives a.pdf and
			// "b.pdf;x" gives b.pdf.
			File.WriteAllText(list, "a.pdf,1\nb.pdf;x\n");
			Assert.Equal(new string[] { "a.pdf", "b.pdf" }, new XFLUtil(list).ReadEntries());
			// While the list is held open exclusively, ReadEntries returns null instead of
			// throwing.
			using (File.Open(list, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
				Assert.Null(new XFLUtil(list).ReadEntries());
			}
			string xpf = new FileUtil(list).CreateTempXpifFile(m_dir, "xp", true);
			// The copy is named with the prefix, four upper-case hex digits and .xpf, lies in the
			// given folder, and holds the list's text.
			Assert.Matches(new Regex(@"[\\/]xp[0-9A-F]{4}\.xpf$"), xpf);
			Assert.Equal(File.ReadAllText(list), File.ReadAllText(xpf));
			// Only the list and its one copy are in the folder.
			Assert.Equal(2, Directory.GetFiles(m_dir).Length);
		}
	}
}
