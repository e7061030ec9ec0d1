/*
 * Integration tests for the WebDAV connector against the WebDavServer fixture, checking results
 * both through the connector and directly in the server's backing folder. Each test instance makes
 * its own root-level folder whose name has a random part, a space and an umlaut, so tests stay
 * apart and names need URL escaping. Most tests go through StoreRdo, which uploads an .rdo
 * document zipped together with its .con folder; the connector unpacks it on the server, names the
 * ticket after the document, and keeps that folder in step on rename, delete and print-instruction
 * changes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Obrefen.CalveLor.Rms;
using Obrefen.CalveLor.Rms.Net;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class WDConnectorTests : IClassFixture<WebDavServer>
    {
        private readonly WebDavServer _server;
        private readonly Connector _dav;
        /// <summary>
        /// The random hex part separates tests sharing the fixture; the space and ä force
        /// percent-escaping in URLs.
        /// </summary>
        private readonly string _folderName = "Job " + Guid.NewGuid().ToString("N").Substring(0, 6) + " ä";
        private readonly string _folderId;

        public WDConnectorTests(WebDavServer server)
        {
            _server = server;
            _dav = server.Connect(WebDavServer.Password);
            // xUnit builds a new instance per test, so each test gets its own folder under the
            // root.
            _folderId = _dav.CreateContainer("", _folderName);
        }

        /// <summary>
        /// Maps a path inside this test's folder to the server's backing directory, so files can be
        /// checked without going through the connector.
        /// </summary>
        private string OnServer(params string[] path)
        {
            return Path.Combine(_server.Folder, _folderName, Path.Combine(path));
        }

        private static Document NewDocument(string name, Stream content)
        {
            Document document = new Document();
            document.ActualName = name;
            document.ContentStream = content;
            return document;
        }

        private static Stream Text(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Stores a.rdo with a.con/p.tif and a ticket a.con/t.xjt, zipped as the RMS core zips it.
        /// </summary>
        private string StoreRdo()
        {
            string dir = Path.Combine(TestInstall.Folder, "src-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "a.con"));
            File.WriteAllText(Path.Combine(dir, "a.rdo"), "<rdo/>");
            File.WriteAllText(Path.Combine(dir, "a.con", "p.tif"), "page");
            File.WriteAllText(Path.Combine(dir, "a.con", "t.xjt"), "ticket");
            // The stream comes from zipping a.rdo; on the server the ticket t.xjt ends up as
            // a.xjt, named after the document.
            return _dav.StoreObject(NewDocument("a.rdo", ZipUtils.ZipFile(Path.Combine(dir, "a.rdo"))), _folderId, false);
        }

        /// <summary>
        /// Runs call and checks that it throws ConnectorException carrying exactly code.
        /// </summary>
        private static void AssertFails(ErrorCode code, Action call)
        {
            Assert.Equal(code, Assert.Throws<ConnectorException>(() => call()).GetConnectorErrorCode());
        }

        [Fact]
        public void LoginChecksTheCredentialsAgainstTheServer()
        {
            Assert.Equal("WDConnector", _dav.GetType().Name);
            Assert.True(_dav.IsAuthenticated);
            // A wrong password yields plain NotAuthenticated here.
            AssertFails(ErrorCode.NotAuthenticated, () => _server.Connect("wrong"));

            Connector connector = ConnectorFactory.Instance.CreateConnector(DmsType.WebDav, "dav", Path.Combine(TestInstall.Folder, "rms", "bin"));
            Obrefen.CalveLor.Rms.Security.ICredentials credentials = connector.CreateCredentialsInstance();
            // A non-HTTP scheme is rejected as an invalid parameter, and the failed login leaves
            // the connector unauthenticated.
            credentials.Server = "ftp://127.0.0.1";
            credentials.UserName = WebDavServer.User;
            credentials.Password = WebDavServer.Password;
            AssertFails(ErrorCode.WD_InvalidParameter, () => connector.AuthenticateUser(credentials, new NetworkSettings()));
            AssertFails(ErrorCode.NotAuthenticated, () => connector.ListObjects("", ListingTypes.All, ListingLevel.First));
        }

        [Fact]
        public void FoldersAreCreatedAndListedFoldersFirstWithTheirIds()
        {
            // # and ? are URL delimiters; the folder must still arrive on disk under its literal
            // name.
            string subId = _dav.CreateContainer(_folderId, "sub #1?");
            Assert.True(Directory.Exists(OnServer("sub #1?")));
            _dav.StoreObject(NewDocument("c.txt", Text("c")), subId, false);
            _dav.StoreObject(NewDocument("b.txt", Text("b")), _folderId, false);

            ListingObject listed = null;
            foreach (ListingObject item in _dav.ListObjects("", ListingTypes.All, ListingLevel.First))
            {
                if (item.ActualName == _folderName)
                {
                    listed = item;
                }
            }
            // If the folder were missing from the root listing, listed stays null and the test
            // fails here.
            Assert.True(listed.IsContainer);
            Assert.Equal(_folderId, listed.ID);
            Assert.Equal("", listed.ParentID);

            IList items = _dav.ListObjects(_folderId, ListingTypes.All, ListingLevel.Second);
            // Second-level order puts folders first and each folder's contents right after it: sub
            // #1?, then c.txt inside it, then b.txt in this folder.
            Assert.Equal(new[] { "sub #1?", "c.txt", "b.txt" }, Names(items));
            Assert.Equal(subId, ((ListingObject)items[0]).ID);
            Assert.Equal(subId, ((ListingObject)items[1]).ParentID);
            Assert.Equal(_folderId, ((ListingObject)items[2]).ParentID);
            // The extra arguments 1 and 1 cut a one-item window at position 1 from that same
            // order, leaving c.txt.
            Assert.Equal(new[] { "c.txt" }, Names(_dav.ListObjects(_folderId, ListingTypes.All, ListingLevel.Second, 1, 1)));
            // A first-level document listing excludes c.txt, which sits inside sub.
            Assert.Equal(new[] { "b.txt" }, Names(_dav.ListObjects(_folderId, ListingTypes.Documents, ListingLevel.First)));
        }

        /// <summary>
        /// Keeps listing order, unlike a sorted join, because the tests assert that order.
        /// </summary>
        private static string[] Names(IList items)
        {
            string[] names = new string[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                names[i] = ((ListingObject)items[i]).ActualName;
            }
            return names;
        }

        [Fact]
        public void DocumentsAreStoredAndRetrievedWithTheirConFolder()
        {
            string id = StoreRdo();
            Assert.Equal("<rdo/>", File.ReadAllText(OnServer("a.rdo")));
            Assert.Equal("page", File.ReadAllText(OnServer("a.con", "p.tif")));
            // The ticket stored as t.xjt is renamed after the document, to a.xjt.
            Assert.Equal("ticket", File.ReadAllText(OnServer("a.con", "a.xjt")));

            RepositoryObject rdo = _dav.RetrieveObject(id);
            Assert.Equal("a.rdo", rdo.ActualName);
            Assert.Equal(_folderId, rdo.ParentID);
            Assert.Equal(ContentType.ContentTypeObrefenRdo, rdo.ContentType);
            string output = Path.Combine(TestInstall.Folder, "out-" + Guid.NewGuid().ToString("N"));
            // UnzipStream returns the path of the main file it restored, with the .con folder
            // beside it.
            Assert.Equal(Path.Combine(output, "a.rdo"), ZipUtils.UnzipStream(rdo.ContentStream, output));
            Assert.Equal("page", File.ReadAllText(Path.Combine(output, "a.con", "p.tif")));
            Assert.Equal("ticket", File.ReadAllText(Path.Combine(output, "a.con", "a.xjt")));

            // Storing the same name again with overwrite off fails, for a zipped .rdo as for a
            // plain file, and leaves the first content in place.
            AssertFails(ErrorCode.RdoAlreadyExists, () => StoreRdo());

            string textId = _dav.StoreObject(NewDocument("b.txt", Text("plain")), _folderId, false);
            AssertFails(ErrorCode.RdoAlreadyExists, () => _dav.StoreObject(NewDocument("b.txt", Text("x")), _folderId, false));
            Assert.Equal("plain", new StreamReader(_dav.RetrieveObject(textId).ContentStream).ReadToEnd());
        }

        [Fact]
        public void AZipFromAnotherArchiverKeepsItsEntryNames()
        {
            MemoryStream zip = new MemoryStream();
            // IsStreamOwner false keeps the MemoryStream open so it can be rewound after Finish
            // writes the central directory.
            ZipOutputStream zOut = new ZipOutputStream(zip) { IsStreamOwner = false };
            foreach (string name in new[] { "c.rdo", "c.con/p.tif" })
            {
                // An extended timestamp field ("UT", 5 bytes: flags, modification time), as common archivers add.
                zOut.PutNextEntry(new ZipEntry(name) { ExtraData = new byte[] { 0x55, 0x54, 5, 0, 1, 0, 0, 0, 0 } });
                // Each entry's content is its own name; the names are ASCII, so the byte count
                // equals name.Length.
                zOut.Write(Encoding.UTF8.GetBytes(name), 0, name.Length);
            }
            zOut.Finish();
            zip.Position = 0;
            _dav.StoreObject(NewDocument("c.rdo", zip), _folderId, false);
            // Reading back each file's content shows the entries were found under their own names
            // despite the extra field.
            Assert.Equal("c.rdo", File.ReadAllText(OnServer("c.rdo")));
            Assert.Equal("c.con/p.tif", File.ReadAllText(OnServer("c.con", "p.tif")));
        }

        [Fact]
        public void PrintInstructionsAreAddedRetrievedAndDeletedInTheConFolder()
        {
            string id = StoreRdo();
            PrintInstructionsEntry entry = new PrintInstructionsEntry();
            entry.PrintInstructionsType = PrintInstructionTypes.Ojt;
            entry.PrintInstructionsStream = Text("ojt");
            // No name is given, so the instructions are named after the document, a.ojt, inside
            // a.con.
            _dav.AddPrintInstructionsToDocument(id, entry, false);
            Assert.Equal("ojt", File.ReadAllText(OnServer("a.con", "a.ojt")));
            AssertFails(ErrorCode.RdoAlreadyExists, () => _dav.AddPrintInstructionsToDocument(id, entry, false));

            // The two combined flags match the new a.ojt and the ticket a.xjt from StoreRdo,
            // giving 2.
            PrintInstructionsCollection found = _dav.RetrieveDocumentPrintInstructions(id, PrintInstructionTypes.Ojt | PrintInstructionTypes.Xjt, true);
            Assert.Equal(2, found.Count);
            Assert.Equal("ojt", new StreamReader(found["Ojt-a.ojt"].PrintInstructionsStream).ReadToEnd());

            // A null name with type Xjt deletes the Xjt instructions while the Ojt ones stay.
            _dav.DeletePrintInstructionsFromDocument(id, PrintInstructionTypes.Xjt, null);
            Assert.False(File.Exists(OnServer("a.con", "a.xjt")));
            Assert.True(File.Exists(OnServer("a.con", "a.ojt")));
        }

        [Fact]
        public void AttributesAreReadAndTheLockIsSetAndCleared()
        {
            string id = StoreRdo();
            AttributeCollection attributes = _dav.GetObjectAttributes(id, null);
            Assert.Equal("a.rdo", attributes["Name"].Value);
            Assert.Equal(id, attributes["Handle"].Value);
            // Size is the byte length of the stored <rdo/>, which is 6.
            Assert.Equal("6", attributes["Size"].Value);
            // The folder name appears percent-escaped in the URL, space and ä included.
            Assert.Equal(_server.Url + "/" + Uri.EscapeDataString(_folderName) + "/a.rdo", attributes["Url"].Value);
            Assert.Equal("False", attributes["Locked"].Value);
            Assert.Equal(15, _dav.GetUnsupportedStandardAttributes(id).Count);

            Assert.True(_dav.RepositorySupportsLocking);
            _dav.LockDocument(id);
            attributes = _dav.GetObjectAttributes(id, null);
            Assert.Equal("True", attributes["Locked"].Value);
            Assert.Equal(WebDavServer.User, attributes["LockedBy"].Value);

            AttributeCollection unlock = new AttributeCollection();
            AttributeEntry locked = new AttributeEntry();
            locked.ActualName = "Locked";
            locked.Value = "False";
            unlock.Add(locked);
            // Setting Locked to False through attributes clears the lock, so the later
            // UnlockDocument has no lock left to remove and fails.
            _dav.SetObjectAttributes(id, unlock);
            Assert.Equal("False", _dav.GetObjectAttributes(id, unlock)["Locked"].Value);
            AssertFails(ErrorCode.ExGetAttributesFailed, () => _dav.UnlockDocument(id));
        }

        [Fact]
        public void RenameMovesTheDocumentItsConFolderAndTickets()
        {
            string id = StoreRdo();
            // Rename returns a new id and moves a.con to b.con with the ticket renamed to b.xjt.
            string newId = _dav.RenameObject(id, "b.rdo");
            Assert.Equal("<rdo/>", File.ReadAllText(OnServer("b.rdo")));
            Assert.Equal("ticket", File.ReadAllText(OnServer("b.con", "b.xjt")));
            Assert.True(File.Exists(OnServer("b.con", "p.tif")));
            Assert.False(_dav.ObjectExists(id));
            Assert.True(_dav.ObjectExists(newId));
            // An empty id is rejected as an invalid parameter.
            AssertFails(ErrorCode.WD_InvalidParameter, () => _dav.RenameObject("", "b"));
        }

        [Fact]
        public void DeleteRemovesTheDocumentAndItsConFolder()
        {
            string id = StoreRdo();
            // Deleting the document also removes its .con folder.
            _dav.DeleteObject(id);
            Assert.False(File.Exists(OnServer("a.rdo")));
            Assert.False(Directory.Exists(OnServer("a.con")));
            AssertFails(ErrorCode.RdoNotFound, () => _dav.RetrieveObject(id));
            AssertFails(ErrorCode.WD_InvalidParameter, () => _dav.DeleteObject(""));
        }
    }
}
