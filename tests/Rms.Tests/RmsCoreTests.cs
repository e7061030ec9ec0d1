/*
 * Checks Rms helpers against the shared test install: the error a missing file raises and the
 * message for each ErrorCode, content types by extension, how RMSServer.properties is read, and
 * the names DefaultAttribute members map to for Rms and DS.
 */
using System;
using System.IO;
using Obrefen.CalveLor.Rms;
using Obrefen.CalveLor.Rms.Attributes;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class RmsCoreTests
    {
        [Fact]
        public void MissingFileGivesFileNotFoundWithItsNameAndEveryCodeHasAMessage()
        {
            string missing = Path.Combine(TestInstall.Folder, "missing.rdo");
            // ZipFile on a missing path must raise ConnectorException with code FileNotFound and
            // the path in its message.
            ConnectorException e = Assert.Throws<ConnectorException>(() => ZipUtils.ZipFile(missing));
            Assert.Equal(ErrorCode.FileNotFound, e.GetConnectorErrorCode());
            Assert.Contains(missing, e.Message);

            Strings strings = new Strings();
            // Every name in ErrorCode must map to a non-empty message, so a new code needs a
            // matching string.
            foreach (string name in Enum.GetNames(typeof(ErrorCode)))
            {
                Assert.False(string.IsNullOrEmpty(strings.GetError(name)), name);
            }
            Assert.Equal("Catalog Ready", strings.GetString(DefaultAttribute.CatalogReady.ToString()));
        }

        [Fact]
        public void ContentTypesComeFromTheExtension()
        {
            // The type is chosen from the extension alone, regardless of case or of the folders in
            // the path. An unknown extension gives application/octet-stream.
            Assert.Equal("application/pdf", ContentType.GetContentTypeFromFileExtension("Report.PDF"));
            Assert.Equal("image/tiff", ContentType.GetContentTypeFromFileExtension(@"a.con\p.tif"));
            Assert.Equal("application/octet-stream", ContentType.GetContentTypeFromFileExtension("notes.xyz"));
            Assert.True(ContentType.IsSupportedContentType("application/x-vnd.obrefen.rdo"));
            Assert.False(ContentType.IsSupportedContentType("video/mp4"));
        }

        [Fact]
        public void ServerPropertiesAreReadOnEveryCall()
        {
            string file = Path.Combine(TestInstall.Folder, "rms", "config", "RMSServer.properties");
            // The file does not exist yet in the test install, so the lookup gives null. Writing
            // the file and reading again shows the value is not cached from the earlier call.
            Assert.Null(Utils.GetConfigPropertyValue("RMS_WebDav"));
            File.WriteAllText(file, "# server settings\nRMS_WebDav=http://127.0.0.1:8091/dav\n");
            Assert.Equal("http://127.0.0.1:8091/dav", Utils.GetConfigPropertyValue("RMS_WebDav"));
            // A key missing from an existing file also gives null.
            Assert.Null(Utils.GetConfigPropertyValue("RMS_CoreDossier"));
            Assert.True(Directory.Exists(Utils.GetRmsTempDirectory()));
        }

        [Fact]
        public void DefaultAttributesNameEachMemberOnceForRmsAndDS()
        {
            Assert.Equal("entitytype", SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.Type, typeof(DSSupportedAttribute)));
            Assert.Equal(AttributeType.Uint32, SupportedAttributeExtractor.ExtractAttributeTypeFrom(DefaultAttribute.Size, typeof(RmsSupportedAttribute)));
            // A member may have no name for one side, and then the lookup gives null.
            Assert.Null(SupportedAttributeExtractor.ExtractActualNameFrom(DefaultAttribute.DSUniqueID, typeof(DSSupportedAttribute)));

            var rms = new System.Collections.Generic.HashSet<string>();
            var ds = new System.Collections.Generic.HashSet<string> { "handle" };
            foreach (DefaultAttribute a in Enum.GetValues(typeof(DefaultAttribute)))
            {
                string rmsName = SupportedAttributeExtractor.ExtractActualNameFrom(a, typeof(RmsSupportedAttribute));
                string dsName = SupportedAttributeExtractor.ExtractActualNameFrom(a, typeof(DSSupportedAttribute));
                // Each non-null name must be new to its set, so no two members share a name. The
                // one exception is that several members may map to handle for DS.
                Assert.True(rmsName == null || rms.Add(rmsName), rmsName);
                Assert.True(dsName == null || dsName == "handle" || ds.Add(dsName), dsName);
            }
        }
    }
}
