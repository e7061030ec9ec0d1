/*
 * Exercises the repository service end to end through the string-based client, against the service
 * and the document-management server that the ServiceHost fixture starts once and shares with
 * every test in the class. Most tests log in through LoggedIn, which depends on the connection
 * name and credentials ServiceHost set up. They then add, read back and delete folders or
 * documents, and check both the client's return values and files the service writes under the
 * install folder. The last test skips the client and calls the SOAP proxy directly, to reach the
 * chunk-transfer calls and their status codes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Obrefen.CalveLor.Rms.CsClient;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    /// <summary>
    /// The repository service over SOAP, driven through the 010 client as its callers do.
    /// </summary>
    public class RepositoryServiceTests : IClassFixture<ServiceHost>
    {
        /// <summary>
        /// Shared fixture whose Url and Install every helper and test reads; xUnit builds it once
        /// for the whole class.
        /// </summary>
        private readonly ServiceHost host;

        public RepositoryServiceTests(ServiceHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Returns a client already authenticated on the "Docs" connection. The connection name and
        /// the user and password match what ServiceHost wrote into the configuration and the users
        /// file, so a change there must be made here too. The caller owns and disposes the client.
        /// </summary>
        private StringBasedCSClient LoggedIn()
        {
            StringBasedCSClient client = new StringBasedCSClient();
            client.SetServerURL(host.Url);
            client.ActiveConnector = "Docs";
            client.AuthenticateUser("alice", "secret", "");
            return client;
        }

        private string TempFolder()
        {
            // A fresh folder beside the install folder, named by a GUID in "N" form (32 hex
            // digits, no hyphens), so tests never share file names; it is not removed afterwards.
            string folder = Path.Combine(host.Install, "..", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void StartsLogsInAndAddsAndListsFolders()
        {
            string events = "";
            // Waits up to about five seconds for the start message: 50 reads, 100 ms apart, with
            // the sleep in the loop's iterator. The first read happens at once because events
            // starts empty.
            for (int i = 0; i < 50 && !events.Contains("Repository Service successfully started"); i++, System.Threading.Thread.Sleep(100))
            {
                // Joins the text of every .log file under Logs/eventlog and its subfolders, so the
                // message is found whichever file holds it.
                events = string.Concat(Directory.GetFiles(Path.Combine(host.Install, "Logs", "eventlog"), "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
            }
            Assert.Contains("Repository Service successfully started", events);
            using (StringBasedCSClient client = LoggedIn())
            {
                Assert.Equal("1.1.0.0", client.RepositoryServiceVersion);
                Assert.True(client.IsAuthenticated());
                string id = client.AddFolder("Collection-1", "Reports");
                string folders = client.ListFolders("Collection-1", null, ListingLevel.First);
                Assert.Contains(id, folders);
                Assert.Contains("Reports", folders);
                // The same listing includes the new folder when the last argument is false and
                // leaves it out when it is true; both outcomes are asserted.
                Assert.Contains(id, client.ListObjects("Collection-1", null, false));
                Assert.DoesNotContain(id, client.ListObjects("Collection-1", null, true));
            }
        }

        [Fact]
        public void WrongPasswordAndUnknownConnectionAreRefused()
        {
            using (StringBasedCSClient client = new StringBasedCSClient())
            {
                client.SetServerURL(host.Url);
                client.ActiveConnector = "Docs";
                // A failed login both throws and leaves its details on the client: the kind of
                // exception, the server's error code and, below, the message.
                Assert.ThrowsAny<Exception>(() => client.AuthenticateUser("alice", "wrong", ""));
                Assert.Equal(MostRecentExceptionType.Server, client.ExceptionType);
                Assert.Equal("InvalidDocuShareCredentials", client.ServerExceptionErrorCode);
                Assert.False(client.IsAuthenticated());

                // The same client is reused with a connection name absent from the configuration;
                // the server's code names the bad target, and its message repeats the name.
                client.ActiveConnector = "Nowhere";
                Assert.ThrowsAny<Exception>(() => client.AuthenticateUser("alice", "secret", ""));
                Assert.Equal("RmsInvalidDmsTarget", client.ServerExceptionErrorCode);
                Assert.Contains("Nowhere", client.ErrorMessage);
            }
        }

        [Fact]
        public void DocumentsInlineAndChunkedComeBackWholeAndAskForConversion()
        {
            using (StringBasedCSClient client = LoggedIn())
            {
                string upload = TempFolder();
                string download = TempFolder();
                // Fixed seed, so the random content is the same on every run.
                Random random = new Random(12);
                // Two sizes: 1000 bytes, and 8000123 bytes, which is 123 past twice 4000000. This
                // checks the round trip for both a small and a large document.
                foreach (int size in new[] { 1000, 2 * 4000000 + 123 })
                {
                    byte[] content = new byte[size];
                    random.NextBytes(content);
                    string file = Path.Combine(upload, "doc" + size + ".pdf");
                    File.WriteAllBytes(file, content);

                    string id = client.AddDocument("Collection-1", file, false);
                    // GetDocument returns the path of the downloaded file, whose bytes must equal
                    // the upload.
                    Assert.Equal(content, File.ReadAllBytes(client.GetDocument(id, download)));
                    // The service writes each added document's id to ConversionRequests.log, which
                    // is how the test sees that a conversion was requested.
                    Assert.Contains(id, File.ReadAllText(Path.Combine(host.Install, "Logs", "ConversionRequests.log")));
                }
                // After both transfers, no file may remain anywhere under the service's rmstemp
                // folder.
                Assert.Empty(Directory.GetFiles(Path.Combine(host.Install, "rmstemp"), "*", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void AttributesAndCatalogReadyAreSetAndReadBack()
        {
            using (StringBasedCSClient client = LoggedIn())
            {
                string file = Path.Combine(TempFolder(), "notes.txt");
                File.WriteAllText(file, "notes");
                string id = client.AddDocument("Collection-1", file, false);

                client.SetAttributes(id, Attributes("Subject:String:Quarterly"));
                client.SetCatalogReady(id);
                // Attributes are read back by sending the same XML shape with empty values, which
                // names the attributes wanted.
                string read = client.GetAttributes(id, Attributes("Subject:String:", "CatalogReady:Boolean:"));
                Assert.Contains("<Value>Quarterly</Value>", read);
                // The search starts at "CatalogReady", so the True value found belongs to that
                // attribute and not to Subject earlier in the reply.
                Assert.Contains("<Value>True</Value>", read.Substring(read.IndexOf("CatalogReady")));

                client.Delete(id);
                Assert.DoesNotContain(id, client.ListObjects("Collection-1", null, true));
            }
        }

        /// <summary>
        /// The client's attribute XML of entries written "name:type:value".
        /// </summary>
        private static string Attributes(params string[] entries)
        {
            // Splits each entry on ':' and takes the first three parts as name, type and value.
            // "Subject:String:Quarterly" gives the value Quarterly, and "Subject:String:" gives an
            // empty value. An entry with fewer than two colons throws, text after a third colon is
            // dropped, and nothing is XML-escaped. Label, ReadOnly and Origin get the same fixed
            // values for every entry.
            return "<Attributes>" + string.Concat(entries.Select(entry => entry.Split(':')).Select(part =>
                "<Attribute><Name>" + part[0] + "</Name><Type>" + part[1] + "</Type><Value>" + part[2]
                + "</Value><Label></Label><ReadOnly>True</ReadOnly><Origin>Custom</Origin></Attribute>")) + "</Attributes>";
        }

        [Fact]
        public void TransfersOutOfOrderOrUnknownAreRefused()
        {
            using (RepositoryService proxy = new RepositoryService())
            {
                proxy.Url = host.Url;
                // The container keeps any cookies the service sets, across all the proxy calls
                // below.
                proxy.CookieContainer = new CookieContainer();
                DocumentContent chunk = new DocumentContent();
                chunk.Name = "part.bin";
                chunk.Content = new byte[] { 1, 2, 3 };
                // The first upload at offset 0 opens a transfer and returns its instance. The
                // instance is stored in the chunk so that the next call continues the same
                // transfer.
                chunk.Instance = proxy.UploadChunk(chunk, 0).Document.Instance;

                // Sending the same 3 bytes again at offset 0 is refused through the return status,
                // not by a throw. After the first chunk the transfer stands at position 3, and the
                // message reports the mismatch.
                ReturnStatusType resent = proxy.UploadChunk(chunk, 0).ReturnStatus;
                Assert.Equal("RmsThransferCorrupted", resent.STATUS_CODE);
                Assert.Contains("position 3 does not match offset 0", resent.ErrorMessage);
                // Cancelling succeeds once. A second cancel of the same instance reports it
                // missing, as does a download from an instance that was never opened.
                Assert.Equal("RmsNoErrors", proxy.CancelTransfer(chunk.Instance).STATUS_CODE);
                Assert.Equal("RmsMissingTransferInstance", proxy.CancelTransfer(chunk.Instance).STATUS_CODE);
                Assert.Equal("RmsMissingTransferInstance", proxy.DownloadChunk("none", 0, 10).ReturnStatus.STATUS_CODE);
            }
        }
    }
}
