/*
 * Tests StringBasedCSClient against SoapListener, an HttpListener on a free loopback port. The
 * listener answers each SOAP action with the body set in Replies and records the action, body and
 * Cookie header of every request. Each reply also sets a session cookie numbered by the request
 * count, so the Cookies list shows which session the client sent. Tests fill Replies before the
 * call that needs them, using Reply to wrap a result in its response element. They then check the
 * client's error properties and the recorded requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Obrefen.CalveLor.Rms.CsClient;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// The client against a loopback HTTP listener that answers each SOAP action with the reply
    /// the test gives it, and keeps what it received.
    /// </summary>
    public class StringBasedCSClientTests
    {
        private sealed class SoapListener : IDisposable
        {
            public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
            public readonly List<string> Requests = new List<string>();
            public readonly List<string> Cookies = new List<string>();
            public readonly string Url;
            private readonly HttpListener listener = new HttpListener();
            private readonly Thread thread;

            public SoapListener()
            {
                // Port 0 lets the system pick a free port, and the probe is stopped at once so
                // HttpListener can bind it. The prefix must end with a slash, and Url adds the
                // service path.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/RepositoryService.asmx";
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                thread = new Thread(Serve) { IsBackground = true };
                thread.Start();
            }

            /// <summary>
            /// Handles one request at a time on a background thread until Dispose closes the
            /// listener, which makes GetContext throw and ends the loop.
            /// </summary>
            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        // Any quotes around the header are trimmed. The full action is recorded,
                        // and Replies is keyed by the part after the last slash, e.g.
                        // RepositoryServiceVersion.
                        string action = context.Request.Headers["SOAPAction"].Trim('"');
                        Requests.Add(action + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
                        Cookies.Add(context.Request.Headers["Cookie"]);
                        string reply = Replies[action.Substring(action.LastIndexOf('/') + 1)];
                        byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" + reply + "</soap:Body></soap:Envelope>");
                        // A reply starting with <soap:Fault goes out with status 500; any other
                        // reply goes out with 200.
                        context.Response.StatusCode = reply.StartsWith("<soap:Fault") ? 500 : 200;
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        // The value counts requests, so the first reply sets s1, the second s2,
                        // and so on.
                        context.Response.Headers.Add("Set-Cookie", "ASP.NET_SessionId=s" + Requests.Count + "; path=/");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The listener was stopped.
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        private static string Reply(string op, string result)
        {
            // result continues the opening Result tag. It is either '>' plus content and the
            // closing Result tag, or attributes ending in '/>'; for example, '
            // STATUS_CODE="RmsNoErrors"/>' yields an empty Result element with that attribute.
            return "<" + op + "Response xmlns=\"xmlns:RepositoryService\"><" + op + "Result" + result + "</" + op + "Response>";
        }

        [Fact]
        public void DefaultServerComesFromServerListAndKeepsTheSessionUntilTerminated()
        {
            using (SoapListener server = new SoapListener())
            using (StringBasedCSClient client = new StringBasedCSClient())
            {
                // The list is written after the client is built but before SetDefaultServerURL,
                // which is expected to choose the DEFAULT_SERVER entry over Local.
                File.WriteAllText(Path.Combine(TestInstall.Folder, "RMSServerList.properties"), "Local=http://127.0.0.1:1/\nDEFAULT_SERVER=" + server.Url + "\n");
                server.Replies["RepositoryServiceVersion"] = Reply("RepositoryServiceVersion", ">1.1.0.0</RepositoryServiceVersionResult>");
                server.Replies["TerminateSession"] = Reply("TerminateSession", " STATUS_CODE=\"RmsNoErrors\"/>");
                client.SetDefaultServerURL();

                // Four requests are sent, so the version is fetched on each read rather than
                // cached. The cookies trace the session: none at first, then s1 and s2 echoed on
                // the next two requests, then none after TerminateSession, even though its reply
                // set s3.
                Assert.Equal("1.1.0.0", client.RepositoryServiceVersion);
                Assert.Equal("1.1.0.0", client.RepositoryServiceVersion);
                client.TerminateSession();
                Assert.Equal("1.1.0.0", client.RepositoryServiceVersion);
                // The SOAPAction is the service namespace, a slash and the operation name.
                Assert.StartsWith("xmlns:RepositoryService/RepositoryServiceVersion ", server.Requests[0]);
                Assert.Equal(new[] { null, "ASP.NET_SessionId=s1", "ASP.NET_SessionId=s2", null }, server.Cookies);
            }
        }

        [Fact]
        public void ServerAndClientFailuresReachTheErrorProperties()
        {
            using (SoapListener server = new SoapListener())
            using (StringBasedCSClient client = new StringBasedCSClient())
            {
                client.SetServerURL(server.Url);
                // With no ActiveConnector set, AuthenticateUser asks the server for the default
                // connector. A reply without one is expected to end in a ClientException named
                // ERR_CONFIGURATION_NO_CONFIGURED_DMS.
                server.Replies["GetDefaultConnector"] = Reply("GetDefaultConnector", "><ReturnStatus STATUS_CODE=\"RmsNoErrors\"/></GetDefaultConnectorResult>");
                Assert.Throws<ClientException>(() => client.AuthenticateUser("user", "pwd", ""));
                Assert.Equal("ERR_CONFIGURATION_NO_CONFIGURED_DMS", client.ClientExceptionErrorName);

                client.ActiveConnector = "Docs";
                // A failing STATUS_CODE in ReturnStatus becomes a ServerException, and its code
                // and ErrorMessage are copied to the client's properties.
                server.Replies["ConnectDMS"] = Reply("ConnectDMS", "><ReturnStatus STATUS_CODE=\"RmsNotAuthenticated\"><ErrorMessage>Wrong password</ErrorMessage></ReturnStatus></ConnectDMSResult>");
                Assert.Throws<ServerException>(() => client.AuthenticateUser("user", "bad", ""));
                // Requests[1] is the ConnectDMS call, whose body carries the connector name and
                // the credentials.
                Assert.Contains("<request><TargetDMS>Docs</TargetDMS><Username>user</Username><Password>bad</Password>", server.Requests[1]);
                Assert.Equal(MostRecentExceptionType.Server, client.ExceptionType);
                Assert.Equal("RmsNotAuthenticated", client.ServerExceptionErrorCode);
                Assert.Equal("Wrong password", client.ErrorMessage);

                // A SOAP fault sent with status 500 also becomes a ServerException. The faultcode
                // without its soap: prefix, and the faultstring, fill the same properties.
                server.Replies["ListFolders"] = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>Session lost</faultstring></soap:Fault>";
                Assert.Throws<ServerException>(() => client.ListFolders("", null, ListingLevel.First));
                Assert.Equal("Server", client.ServerExceptionErrorCode);
                Assert.Equal("Session lost", client.ErrorMessage);

                // This ListObjects reply, which has a Cabinet entry, is expected to fail as
                // SCHEMA_VERSION_MISMATCH.
                server.Replies["ListObjects"] = Reply("ListObjects", "><FolderDocument><Name>a</Name><Type>Cabinet</Type></FolderDocument><ReturnStatus STATUS_CODE=\"RmsNoErrors\"/></ListObjectsResult>");
                Assert.Throws<ClientException>(() => client.ListObjects("", null, false));
                Assert.Equal("SCHEMA_VERSION_MISMATCH", client.ClientExceptionErrorName);

                // The next three failures arise in the client before any request is sent. The
                // final count of 4 confirms this: GetDefaultConnector, ConnectDMS, ListFolders and
                // ListObjects.
                Assert.Throws<ClientException>(() => client.AddDocument("", Path.Combine(TestInstall.Folder, "missing.pdf"), false));
                Assert.Equal("INVALID_ARGUMENT", client.ClientExceptionErrorName);
                Assert.Throws<ClientException>(() => client.SetServerURL("rms/RepositoryService.asmx"));
                Assert.Equal("INVALID_ARGUMENT", client.ClientExceptionErrorName);
                client.ActiveConnector = null;
                Assert.Throws<ClientException>(() => client.Delete("1"));
                Assert.Equal("NOT_CONNECTED", client.ClientExceptionErrorName);
                Assert.Equal(4, server.Requests.Count);
            }
        }

        [Fact]
        public void Uint32AttributeKeepsItsTypeFromGetToSet()
        {
            using (SoapListener server = new SoapListener())
            using (StringBasedCSClient client = new StringBasedCSClient())
            {
                client.SetServerURL(server.Url);
                client.ActiveConnector = "Docs";
                server.Replies["GetAttributes"] = Reply("GetAttributes", " OBJECT_ID=\"7\"><Attributes><ActualName>Pages</ActualName><DisplayName>Pages</DisplayName><Type>Uint32</Type><Value>12</Value><Editable>true</Editable><Origin>Standard</Origin></Attributes><ReturnStatus STATUS_CODE=\"RmsNoErrors\"/></GetAttributesResult>");
                server.Replies["SetAttributes"] = Reply("SetAttributes", " STATUS_CODE=\"RmsNoErrors\"/>");

                string attributes = client.GetAttributes("7", null);
                Assert.Contains("<Type>Uint32</Type>", attributes);
                client.SetAttributes("7", attributes);
                // Requests[1] is the SetAttributes call, in which the attribute from GetAttributes
                // goes back with its Uint32 Type unchanged.
                Assert.Contains("<AttributesToReturn><ActualName>Pages</ActualName><DisplayName>Pages</DisplayName><Type>Uint32</Type><Value>12</Value><Editable>true</Editable>", server.Requests[1]);
            }
        }

        [Fact]
        public void DoubleAttributeKeepsEveryDigit()
        {
            // 0.1 + 0.2 is 0.30000000000000004, not 0.3, so Value must keep the given double
            // exactly to pass.
            Assert.Equal(0.1 + 0.2, new ObjectAttribute("Price", "Price", 0.1 + 0.2, false).Value);
        }
    }
}
