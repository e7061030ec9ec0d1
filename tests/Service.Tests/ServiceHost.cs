/*
 * Starts the two processes the repository service tests need, and stops them again on disposal.
 * The constructor finds the solution root by walking up from the build folder, then starts the
 * document-management server on a free port and waits for it. It then writes the service
 * configuration pointing at that port, copies the connector library into the install, and last
 * launches the service through its shell script on a second free port. Url is set only after the
 * script reports success; Dispose stops the service with the same script and kills the other
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Obrefen.CalveLor.Rms.Configuration;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// The repository service as a user starts it (012's run-service.sh) on a free loopback port,
    /// with the DocuShare connector in the install's rms/bin and one connection "Docs" in
    /// RMSConfig.xml pointing at the DocuShare stand-in, started on another free port. The
    /// stand-in knows the user alice (password secret).
    /// </summary>
    public sealed class ServiceHost : IDisposable
    {
        public readonly string Url;
        public readonly string Install;
        private readonly string root;
        private readonly string script;
        private readonly Process docuShare;

        public ServiceHost()
        {
            Install = TestInstall.Folder;
            string build = AppDomain.CurrentDomain.BaseDirectory;
            // The build folder's parent names the configuration: for .../bin/Debug/net48/ it is
            // Debug, which is reused below to find the other projects' outputs.
            string configuration = new DirectoryInfo(build).Parent.Name;
            root = build;
            while (!File.Exists(Path.Combine(root, "CalveLor.sln")))
            {
                // Trimming the trailing separator makes GetDirectoryName go up one level instead
                // of only dropping the slash; the walk stops at the first folder holding
                // CalveLor.sln.
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }

            string data = Path.Combine(Install, "..", "docushare");
            Directory.CreateDirectory(data);
            // The users file the server reads; its single line supplies the credentials the tests
            // log in with.
            File.WriteAllText(Path.Combine(data, "users.txt"), "alice:secret\n");
            int docuSharePort = FreePort();
            docuShare = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"",
                Path.Combine(root, "stubs", "docushare", "bin", configuration, "net48", "DocuShareStandIn.exe"), docuSharePort, data))
                { UseShellExecute = false });
            // Returns once the server accepts a connection, or silently after about ten seconds.
            WaitForPort(docuSharePort);

            IRMSConfigurationReadWrite config = RMSConfigurationReadWrite.CreateConfiguration();
            // The connection is named "Docs", the name the tests select. Server name, port and an
            // I/O timeout of 60000 are set under it before the configuration is stored.
            config.AddEmptyConfiguration("Docs", DMSType.DocuShare.ToString(), true);
            config["Docs" + PathToSetting.serverName] = "127.0.0.1";
            config["Docs" + PathToSetting.serverPort] = docuSharePort.ToString();
            config["Docs" + PathToSetting.ioTimeout] = "60000";
            config.StoreConfiguration();
            // Overwrites any connector library already in rms/bin with the one from this build.
            File.Copy(Path.Combine(root, "011_ObrefenCalveLorRmsDS", "bin", configuration, "net48", "Obrefen.CalveLor.Rms.DS.dll"),
                Path.Combine(Install, "rms", "bin", "Obrefen.CalveLor.Rms.DS.dll"), true);

            script = Path.Combine(root, "012_ObrefenCalveLorRmsRepositoryServ", "run-service.sh");
            int port = FreePort();
            // A non-zero exit from the start script stops whatever did start, including the other
            // server, before throwing. script is already set at this point, so Dispose can run the
            // stop action.
            if (Run("start", port.ToString()) != 0)
            {
                Dispose();
                throw new InvalidOperationException("run-service.sh start failed");
            }
            Url = "http://127.0.0.1:" + port + "/RepositoryService.asmx";
        }

        public void Dispose()
        {
            // Stop needs no port, so an empty one is passed and only the script, action and
            // install folder reach the script.
            Run("stop", "");
            if (!docuShare.HasExited)
            {
                docuShare.Kill();
            }
        }

        private int Run(string action, string port)
        {
            // Runs the script under bash with the action, the quoted install folder and the port,
            // blocks until it ends, and returns its exit code.
            using (Process process = Process.Start(new ProcessStartInfo("bash", string.Format("\"{0}\" {1} \"{2}\" {3}", script, action, Install, port))
                { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free loopback port, which is read back and
            // then released for the caller to use.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void WaitForPort(int port)
        {
            // Tries up to 100 connections, 100 ms apart, and returns at the first that succeeds;
            // after the last try it returns without error.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
