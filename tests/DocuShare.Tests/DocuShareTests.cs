/*
 * Integration tests that launch a separate server process, point the DocuShare connector at it
 * over HTTP, and exercise login, folder listing, attributes, documents, renditions, print
 * instructions and the catalog. DocuShareServer is an xUnit class fixture, so one server process
 * and one data folder serve every test in DocuShareTests and are torn down after the last of them.
 * Each test logs in afresh as alice through Connect and builds its own named container under
 * Collection-1, so tests share server state without colliding. Two tests instead run an in-process
 * HttpListener as the server or as a proxy and inspect what the connector sends.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Obrefen.CalveLor.Rms;
using Obrefen.CalveLor.Rms.Net;
using ICredentials = Obrefen.CalveLor.Rms.Security.ICredentials;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// The DocuShare stand-in on a free loopback port, with the user alice/secret, and the connector
    /// installed in rms/bin.
    /// </summary>
    public sealed class DocuShareServer : IDisposable
    {
        public readonly string Url;
        /// <summary>
        /// Unique temp folder the server process keeps its objects in; tests may also write into it
        /// directly, and Dispose deletes it.
        /// </summary>
        public readonly string Data = Path.Combine(Path.GetTempPath(), "calvelor-ds-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;

        public DocuShareServer()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Overwrite is on, so a copy left by an earlier fixture in the same install folder is
            // replaced.
            File.Copy(Path.Combine(bin, "connector", "Obrefen.CalveLor.Rms.DS.dll"),
                Path.Combine(TestInstall.Folder, "rms", "bin", "Obrefen.CalveLor.Rms.DS.dll"), true);
            Directory.CreateDirectory(Data);
            // The account file is written before the process is started with this folder as its
            // data path.
            File.WriteAllText(Path.Combine(Data, "users.txt"), "alice:secret\n");
            // Binding port 0 lets the OS choose a free port; the listener is stopped at once so
            // the server process can bind the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            // Arguments are the server executable, the port and the data folder; both paths are
            // quoted so spaces in them stay within one argument.
            _process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(bin, "DocuShareStandIn.exe"), port, Data)) { UseShellExecute = false });
            // Polls until the port accepts a TCP connection, up to 100 attempts 100 ms apart
            // (about ten seconds); if it never does, the constructor still returns without
            // throwing.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // The client is closed at once; only a successful connect matters here.
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // The process is ended and awaited before the folder is deleted, so the server no
            // longer has its files open.
            _process.Kill();
            _process.WaitForExit();
            Directory.Delete(Data, true);
        }
    }

    /// <summary>
    /// xUnit creates a new instance of this class for each test, so every test logs in again while
    /// sharing the one fixture server.
    /// </summary>
    public class DocuShareTests : IClassFixture<DocuShareServer>
    {
        private readonly DocuShareServer _server;
        private readonly Connector _ds;

        public DocuShareTests(DocuShareServer server)
        {
            _server = server;
            _ds = Connect("secret");
        }

        /// <summary>
        /// Builds a fresh DocuShare connector and logs in as alice with the given password against
        /// the fixture URL; AuthenticateUser throws ConnectorException on refusal, which the login
        /// test relies on.
        /// </summary>
        private Connector Connect(string password)
        {
            Connector connector = ConnectorFactory.Instance.CreateConnector(DmsType.DocuShare, "ds");
            ICredentials credentials = connector.CreateCredentialsInstance();
            credentials.UserName = "alice";
            credentials.Password = password;
            credentials.Server = _server.Url;
            connector.AuthenticateUser(credentials, new NetworkSettings());
            return connector;
        }

        /// <summary>
        /// Editable is always set and the type defaults to String; a null value is used by the
        /// listing tests to ask for an attribute rather than to set one.
        /// </summary>
        private static AttributeEntry Attribute(string name, string value, AttributeType type = AttributeType.String)
        {
            return new AttributeEntry { ActualName = name, Value = value, Type = type, Editable = true };
        }

        /// <summary>
        /// Stores the UTF-8 content as a new document under folder with overwrite off and returns
        /// the handle StoreObject gives back.
        /// </summary>
        private string StoreDocument(string folder, string name, string content, params AttributeEntry[] attributes)
        {
            Document doc = _ds.CreateDocument();
            doc.ActualName = name;
            doc.ContentStream = new MemoryStream(Encoding.UTF8.GetBytes(content));
            foreach (AttributeEntry a in attributes)
            {
                doc.Attributes.Add(a);
            }
            return _ds.StoreObject(doc, folder, false);
        }

        private static string Read(Stream stream)
        {
            return new StreamReader(stream).ReadToEnd();
        }

        /// <summary>
        /// Joins names in ordinal order, so uppercase sorts before lowercase: Year comes before
        /// top.txt because 'Y' (0x59) is below 't' (0x74).
        /// </summary>
        private static string Names(IList listing)
        {
            return string.Join(",", listing.Cast<ListingObject>().Select(o => o.ActualName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void LogInTakesTheSessionCookieAndAWrongPasswordIsRefused()
        {
            Assert.True(_ds.IsAuthenticated);
            Assert.Equal(_server.Url, _ds.Uri);

            // A wrong password must surface as the DocuShare-specific credentials error, not a
            // generic failure.
            ConnectorException refused = Assert.Throws<ConnectorException>(() => Connect("wrong"));
            Assert.Equal(ErrorCode.InvalidDocuShareCredentials, refused.GetConnectorErrorCode());
            // A connector that never logged in is refused with NotAuthenticated.
            Connector outsider = ConnectorFactory.Instance.CreateConnector(DmsType.DocuShare, "ds");
            Assert.Equal(ErrorCode.NotAuthenticated, Assert.Throws<ConnectorException>(
                () => outsider.ListObjects("Collection-1", ListingTypes.All, ListingLevel.First)).GetConnectorErrorCode());
        }

        [Fact]
        public void LogInFindsTheSessionCookieAmongCookiesWithExpiryDatesAndOtherAttributes()
        {
            // Same free-port step as the fixture, here for an in-process listener.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(url + "/");
                server.Start();
                // The listener answers one request only, so login must succeed from that single
                // response; the lang cookie comes first and its Expires value itself contains a
                // comma, so AmberUser has to be picked out rather than taken first or from a
                // header split on commas.
                server.BeginGetContext(result =>
                {
                    HttpListenerResponse response = server.EndGetContext(result).Response;
                    response.AppendHeader("Set-Cookie", "lang=en; Expires=Wed, 09 Jun 2027 10:18:14 GMT; Path=/");
                    response.AppendHeader("Set-Cookie", "AmberUser=token7; HttpOnly; Path=/");
                    response.Close();
                }, null);
                Connector connector = ConnectorFactory.Instance.CreateConnector(DmsType.DocuShare, "ds");
                ICredentials credentials = connector.CreateCredentialsInstance();
                credentials.UserName = "alice";
                credentials.Password = "secret";
                credentials.Server = url;
                connector.AuthenticateUser(credentials, new NetworkSettings());
                Assert.True(connector.IsAuthenticated);
            }
        }

        [Fact]
        public void FoldersAreCreatedAndListedAtOneAndTwoLevels()
        {
            string top = _ds.CreateContainer("Collection-1", "Listing");
            string sub = _ds.CreateContainer(top, "Year");
            StoreDocument(top, "top.txt", "t", Attribute("Description", "upper"));
            StoreDocument(sub, "inner.txt", "i");

            // top holds one container and one document, so the container-only listing has Year as
            // its sole entry.
            ListingObject year = (ListingObject)_ds.ListObjects(top, ListingTypes.Containers, ListingLevel.First)[0];
            Assert.Equal(new[] { sub, "Year", top }, new[] { year.ID, year.ActualName, year.ParentID });
            Assert.True(year.IsContainer);
            Assert.Equal("Year,top.txt", Names(_ds.ListObjects(top, ListingTypes.All, ListingLevel.First)));
            // The second level adds the contents of Year, so inner.txt joins the list.
            Assert.Equal("Year,inner.txt,top.txt", Names(_ds.ListObjects(top, ListingTypes.All, ListingLevel.Second)));
            // Other tests add their own containers under Collection-1, so only the presence of
            // Listing is checked.
            Assert.Contains("Listing", Names(_ds.ListObjects("", ListingTypes.Containers, ListingLevel.Second)).Split(','));
            // Every document in this class sits at least three levels down (Collection-1, a test
            // container, then the file), so two levels from the root show none.
            Assert.Empty(_ds.ListObjects("", ListingTypes.Documents, ListingLevel.Second));

            AttributeCollection wanted = new AttributeCollection();
            // A null-valued entry names an attribute the listing should fill in for each returned
            // object.
            wanted.Add(Attribute("Description", null));
            ListingObject doc = (ListingObject)_ds.ListObjects(top, ListingTypes.Documents, ListingLevel.First, wanted)[0];
            Assert.Equal("upper", doc.Attributes["Description"].Value);
            wanted.Add(Attribute("Owner", null));
            // The first container under the root reports alice as its owner.
            ListingObject root = (ListingObject)_ds.ListObjects("", ListingTypes.Containers, ListingLevel.First, wanted)[0];
            Assert.Equal("alice", root.Attributes["Owner"].Value);

            // A Container built locally and saved with StoreObject gets a handle that must match
            // the one container then listed in sub.
            Container stored = _ds.CreateContainer();
            stored.Attributes = new AttributeCollection();
            stored.Attributes.Add(Attribute("Title", "Stored"));
            string storedId = _ds.StoreObject(stored, sub, false);
            Assert.Equal(storedId, ((ListingObject)Assert.Single(_ds.ListObjects(sub, ListingTypes.Containers, ListingLevel.First))).ID);
        }

        [Fact]
        public void ListingSkipsForeignObjectsAndKeepsLongNonAsciiNamesWhole()
        {
            string top = _ds.CreateContainer("Collection-1", "Foreign");
            // 25,000 euro signs take 75,000 bytes in UTF-8, so the name must survive multi-byte
            // encoding at that length.
            string longName = new string('\u20ac', 25000);
            _ds.CreateContainer(top, longName);
            // Plants a props record for an object URL-900 parented to top directly in the server's
            // data folder; the listing must leave it out, so the long name is the only one
            // returned.
            Directory.CreateDirectory(Path.Combine(_server.Data, "URL-900"));
            File.WriteAllLines(Path.Combine(_server.Data, "URL-900", "props"),
                new[] { ".handle\tURL-900", ".class\tFile", ".parent\t" + top, ".owner\talice", "title\tlink" });

            Assert.Equal(longName, Names(_ds.ListObjects(top, ListingTypes.All, ListingLevel.First)));
        }

        [Fact]
        public void AttributesAreWrittenReadAndCheckedAgainstTheSchemaAndFoldersRenamedAndDeleted()
        {
            string top = _ds.CreateContainer("Collection-1", "Attributes");
            string sub = _ds.CreateContainer(top, "Old");
            string doc = StoreDocument(sub, "a.txt", "a");

            AttributeCollection set = new AttributeCollection();
            set.Add(Attribute("Description", "Quarterly"));
            set.Add(Attribute("CatalogReady", "True", AttributeType.Boolean));
            _ds.SetObjectAttributes(doc, set);
            AttributeCollection read = _ds.GetObjectAttributes(doc, null);
            // Reading back adds server-supplied attributes: Title holds the stored name and ID
            // echoes the handle.
            Assert.Equal(new[] { "Quarterly", "True", "a.txt", doc }, new[] { read["Description"].Value, read["CatalogReady"].Value, read["Title"].Value, read["ID"].Value });
            Assert.Equal(AttributeType.Boolean, read["CatalogReady"].Type);

            AttributeCollection unknown = new AttributeCollection();
            unknown.Add(Attribute("Colour", "red"));
            // An attribute name the schema does not define is refused as InvalidAttributeValue.
            Assert.Equal(ErrorCode.InvalidAttributeValue, Assert.Throws<ConnectorException>(() => _ds.SetObjectAttributes(doc, unknown)).GetConnectorErrorCode());

            // Renaming a folder keeps its handle, so the returned id equals sub; documents cannot
            // be renamed at all.
            Assert.Equal(sub, _ds.RenameObject(sub, "New"));
            AttributeCollection folder = _ds.GetObjectAttributes(sub, null);
            Assert.Equal(new[] { "New", "alice" }, new[] { folder["Title"].Value, folder["Owner"].Value });
            Assert.Throws<NotSupportedException>(() => _ds.RenameObject(doc, "b.txt"));

            Assert.True(_ds.ObjectExists(doc));
            // Deleting top takes its whole subtree with it, so the document two levels below no
            // longer exists either.
            _ds.DeleteObject(top);
            Assert.False(_ds.ObjectExists(top));
            Assert.False(_ds.ObjectExists(doc));
        }

        [Fact]
        public void AnAttributeIsSavedThroughTheConfiguredProxy()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            System.Collections.Generic.List<string> requests = new System.Collections.Generic.List<string>();
            using (HttpListener proxy = new HttpListener())
            {
                // The wildcard host lets the listener accept requests whatever Host they name,
                // here docushare.invalid.
                proxy.Prefixes.Add("http://*:" + port + "/");
                proxy.Start();
                new System.Threading.Thread(() =>
                {
                    // Records each request and answers it with a session cookie, until the listener stops.
                    try
                    {
                        while (true)
                        {
                            // GetContext throws once the listener is stopped at the end of the
                            // using block, which ends the loop through the empty catch.
                            HttpListenerContext context = proxy.GetContext();
                            lock (requests)
                            {
                                // The lock guards the list, which this thread writes while the
                                // test thread later reads it.
                                requests.Add(context.Request.HttpMethod + " " + context.Request.Url.Host + context.Request.Url.AbsolutePath);
                            }
                            context.Response.AppendHeader("Set-Cookie", "AmberUser=proxied; Path=/");
                            context.Response.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }) { IsBackground = true }.Start();

                // A loopback server would bypass the proxy, so the server is a name that only the proxy answers for.
                Connector connector = ConnectorFactory.Instance.CreateConnector(DmsType.DocuShare, "ds");
                ICredentials credentials = connector.CreateCredentialsInstance();
                credentials.UserName = "alice";
                credentials.Password = "secret";
                credentials.Server = "http://docushare.invalid";
                NetworkSettings settings = new NetworkSettings();
                // Proxy address and port reach the connector through NetworkSettings; every
                // request must go through them.
                settings.ProxyAddress = "127.0.0.1";
                settings.ProxyPort = (uint)port;
                connector.AuthenticateUser(credentials, settings);
                AttributeCollection set = new AttributeCollection();
                set.Add(Attribute("Description", "Proxied"));
                // File-7 exists nowhere; the proxy answers each request with an empty response and
                // a cookie, so only the recorded request line is checked.
                connector.SetObjectAttributes("File-7", set);
                lock (requests)
                {
                    // The attribute update goes out as a POST whose path names the PROPPATCH
                    // action and the handle.
                    Assert.Contains("POST docushare.invalid/dsweb/PROPPATCH/File-7", requests);
                }
            }
        }

        [Fact]
        public void DocumentsAreStoredUpdatedAndRetrieved()
        {
            string folder = _ds.CreateContainer("Collection-1", "Documents");
            string id = StoreDocument(folder, "report.txt", "first");
            // Stored documents get handles with the File- prefix.
            Assert.StartsWith("File-", id);

            Document update = _ds.CreateDocument();
            update.ID = id;
            update.ActualName = "report.txt";
            update.ContentStream = new MemoryStream(Encoding.UTF8.GetBytes("second version"));
            _ds.UpdateObject(update);

            RepositoryObject back = _ds.RetrieveObject(id);
            Assert.Equal("report.txt", back.ActualName);
            // "second version" is 14 ASCII characters, so 14 bytes; Length reflects the updated
            // content, not the five-byte first version.
            Assert.Equal(14, back.Length);
            Assert.Equal("second version", Read(back.ContentStream));
            Assert.Equal("report.txt", Names(_ds.ListObjects(folder, ListingTypes.Documents, ListingLevel.First)));

            _ds.DeleteObject(id);
            // After deletion the handle is gone and retrieving it throws.
            Assert.Throws<ConnectorException>(() => _ds.RetrieveObject(id));
        }

        [Fact]
        public void RenditionsAndPrintInstructionsAreAddedReadAndDeletedByName()
        {
            string doc = StoreDocument(_ds.CreateContainer("Collection-1", "Renditions"), "d.pdf", "pdf");
            foreach (string name in new[] { "p1.jpg", "p2.jpg" })
            {
                // Renditions are identified by type and name; with overwrite false, a repeated
                // name is an error.
                _ds.AddDocumentRendition(doc, new RenditionEntry { RenditionType = RenditionTypes.Thumbnail, RenditionName = name, RenditionStream = new MemoryStream(Encoding.UTF8.GetBytes(name)) }, false);
            }
            _ds.AddDocumentRendition(doc, new RenditionEntry { RenditionType = RenditionTypes.Viewable, RenditionName = "v.pdf", RenditionStream = new MemoryStream() }, false);
            Assert.Throws<ConnectorException>(() => _ds.AddDocumentRendition(doc, new RenditionEntry { RenditionType = RenditionTypes.Thumbnail, RenditionName = "p1.jpg", RenditionStream = new MemoryStream() }, false));

            RenditionCollection thumbnails = _ds.RetrieveDocumentRenditions(doc, RenditionTypes.Thumbnail, true);
            Assert.Equal(2, thumbnails.Count);
            // Collection keys join type and name with a hyphen, as in Thumbnail-p2.jpg; true is
            // passed where a stream is then read.
            Assert.Equal("p2.jpg", Read(thumbnails["Thumbnail-p2.jpg"].RenditionStream));
            // With RenditionTypes.All the name alone picks the rendition to delete, whatever its
            // type.
            _ds.DeleteDocumentRendition(doc, RenditionTypes.All, "p1.jpg");
            RenditionCollection left = _ds.RetrieveDocumentRenditions(doc, RenditionTypes.All, false);
            Assert.Equal(new[] { "Thumbnail-p2.jpg", "Viewable-v.pdf" }, left.Keys.Cast<string>().OrderBy(k => k));

            _ds.AddPrintInstructionsToDocument(doc, new PrintInstructionsEntry { PrintInstructionsType = PrintInstructionTypes.Jdf, PrintInstructionsName = "a.jdf", PrintInstructionsStream = new MemoryStream(Encoding.UTF8.GetBytes("<JDF/>")) }, false);
            _ds.AddPrintInstructionsToDocument(doc, new PrintInstructionsEntry { PrintInstructionsType = PrintInstructionTypes.Ojt, PrintInstructionsName = "b.ojt", PrintInstructionsStream = new MemoryStream() }, false);
            Assert.Equal("<JDF/>", Read(_ds.RetrieveDocumentPrintInstructions(doc, PrintInstructionTypes.Jdf, true)["Jdf-a.jdf"].PrintInstructionsStream));
            // Print instructions follow the same key scheme and name-based deletion as renditions.
            _ds.DeletePrintInstructionsFromDocument(doc, PrintInstructionTypes.All, "a.jdf");
            Assert.Equal(new[] { "Ojt-b.ojt" }, _ds.RetrieveDocumentPrintInstructions(doc, PrintInstructionTypes.All, false).Keys.Cast<string>());
        }

        [Fact]
        public void CatalogHoldsTheCatalogReadyDocumentsOfTheSubtreeWithTheirPaths()
        {
            string top = _ds.CreateContainer("Collection-1", "Catalog");
            string sub = _ds.CreateContainer(top, "Books");
            string ready = StoreDocument(sub, "ready.pdf", "r", Attribute("CatalogReady", "True", AttributeType.Boolean), Attribute("Description", "In print"));
            StoreDocument(sub, "draft.pdf", "d");
            StoreDocument(_ds.CreateContainer("Collection-1", "Elsewhere"), "other.pdf", "o", Attribute("CatalogReady", "True", AttributeType.Boolean));

            // The catalog of top covers its subtree: ready.pdf qualifies, draft.pdf lacks
            // CatalogReady, and other.pdf lies outside top.
            IList catalog = _ds.GetCatalog(top);
            ListingObject item = (ListingObject)Assert.Single(catalog);
            Assert.Equal(new[] { ready, "ready.pdf", sub }, new[] { item.ID, item.ActualName, item.ParentID });
            // The path starts at Root and runs through the container titles down to the document
            // name.
            Assert.Equal(new[] { "Root", "Catalog", "Books", "ready.pdf" }, item.PathCollection);
            Assert.Equal("In print", item.Attributes["Description"].Value);
        }
    }
}
