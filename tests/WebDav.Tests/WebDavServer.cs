/*
 * Starts the node WebDAV stub as a child process and hands out connectors logged in against it.
 * The constructor copies the connector assemblies into the test install's rms/bin, reserves a
 * loopback port, finds server.js by climbing up from the test output folder, and waits for the
 * stub's first output line. Connect loads the connector from that same rms/bin, so it depends on
 * the constructor having run. Dispose ends the child process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Obrefen.CalveLor.Rms;
using Obrefen.CalveLor.Rms.Net;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// The webdav-server stub (node) on a free loopback port with one user, its files in the test
    /// install, and the WebDAV connector deployed to the install's rms/bin.
    /// </summary>
    public sealed class WebDavServer : IDisposable
    {
        public const string User = "alice";
        public const string Password = "s3cret";

        public readonly string Folder = Path.Combine(TestInstall.Folder, "dav");
        public readonly string Url;
        private readonly Process _node;

        public WebDavServer()
        {
            string bin = Path.Combine(TestInstall.Folder, "rms", "bin");
            foreach (string dll in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "connector")))
            {
                // Overwrite is true, so a rerun in the same install replaces assemblies left by an
                // earlier run instead of throwing.
                File.Copy(dll, Path.Combine(bin, Path.GetFileName(dll)), true);
            }
            Directory.CreateDirectory(Folder);
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Binding to port 0 lets the OS choose a free port. The listener is stopped again so
            // the node process can bind that same number.
            listener.Stop();
            Url = "http://127.0.0.1:" + port;
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "webdav-server", "server.js")))
            {
                // Trimming a trailing slash makes GetDirectoryName drop the last folder name
                // rather than only the slash, so each pass climbs one level.
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            ProcessStartInfo start = new ProcessStartInfo("node", String.Format("\"{0}\" {1} \"{2}\" {3} {4}",
                Path.Combine(root, "stubs", "webdav-server", "server.js"), port, Folder, User, Password));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            _node = Process.Start(start);
            _node.StandardOutput.ReadLine(); // printed once the server listens
        }

        /// <summary>
        /// A WebDAV connector from ConnectorFactory, logged in with the given password.
        /// </summary>
        public Connector Connect(string password)
        {
            Connector connector = ConnectorFactory.Instance.CreateConnector(DmsType.WebDav, "dav", Path.Combine(TestInstall.Folder, "rms", "bin"));
            Obrefen.CalveLor.Rms.Security.ICredentials credentials = connector.CreateCredentialsInstance();
            credentials.Server = Url;
            credentials.UserName = User;
            credentials.Password = password;
            connector.AuthenticateUser(credentials, new NetworkSettings());
            return connector;
        }

        public void Dispose()
        {
            // WaitForExit after Kill makes sure the stub has ended before the next test starts its
            // own.
            _node.Kill();
            _node.WaitForExit();
        }
    }
}
