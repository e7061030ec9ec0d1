/*
 * Zips an .rdo file together with its .con folder and unzips it back, both to disk and to named
 * streams. It then checks that UpdateZipEntryName puts a subfolder in front of entry names, in a
 * catalog zip and in an archive SharpZipLib wrote with an extra data field.
 */
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Obrefen.CalveLor.Rms;
using Xunit;

namespace Obrefen.CalveLor.Tests
{
    public class ZipUtilsTests
    {
        [Fact]
        public void RdoWithConFolderZipsAndUnzipsBack()
        {
            string dir = Path.Combine(TestInstall.Folder, "zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "a.con"));
            string rdo = Path.Combine(dir, "a.rdo");
            string page = Path.Combine(dir, "a.con", "p.tif");
            File.WriteAllText(rdo, "<rdo/>");
            File.WriteAllText(page, "page one");

            // Zipping a.rdo also takes the sibling a.con folder. Unzipping to disk returns the
            // path of the .rdo in the output folder.
            Stream zip = ZipUtils.ZipFile(rdo);
            Assert.True(ZipUtils.IsZipStream(zip));
            string output = Path.Combine(dir, "out");
            Assert.Equal(Path.Combine(output, "a.rdo"), ZipUtils.UnzipStream(zip, output));
            Assert.Equal("<rdo/>", File.ReadAllText(Path.Combine(output, "a.rdo")));
            Assert.Equal("page one", File.ReadAllText(Path.Combine(output, "a.con", "p.tif")));

            // Entries come back in the order the streams were given. Names may use backslashes,
            // hence the Replace before comparing.
            zip = ZipUtils.ZipStream(new FileStream[] { File.OpenRead(page), File.OpenRead(rdo) });
            IList parts = ZipUtils.UnzipStream(new NamedStream(zip, "a.rdo"));
            Assert.Equal(2, parts.Count);
            NamedStream first = (NamedStream)parts[0];
            Assert.Equal(Path.Combine("a.con", "p.tif"), first.Name.Replace('\\', Path.DirectorySeparatorChar));
            Assert.Equal("page one", new StreamReader(first.Stream).ReadToEnd());
            Assert.Equal("a.rdo", ((NamedStream)parts[1]).Name);
        }

        [Fact]
        public void CatalogZipAndForeignZipGetTheSubfolderInTheirEntryNames()
        {
            Stream catalog = ZipUtils.ZipStreamForCatalog(new MemoryStream(new byte[] { 1, 2, 3 }), "id7", "cat.xml");
            // Catalog entries are named id/file, here id7/cat.xml, and the update puts sub/ in
            // front.
            Assert.Equal("sub/id7/cat.xml", ZipUtils.GetFileName(ZipUtils.UpdateZipEntryName(catalog, "sub")));

            // Another writer's archive keeps a standard timestamp field in the entry's extra data.
            MemoryStream foreign = new MemoryStream();
            ZipOutputStream writer = new ZipOutputStream(foreign);
            // The writer must not close the MemoryStream, which is rewound and read after Close
            // has finished the archive.
            writer.IsStreamOwner = false;
            ZipExtraData extra = new ZipExtraData();
            extra.AddEntry(new ExtendedUnixData { ModificationTime = new DateTime(2020, 1, 2), Include = ExtendedUnixData.Flags.ModificationTime });
            writer.PutNextEntry(new ZipEntry("res/a.txt") { ExtraData = extra.GetEntryData() });
            writer.Write(new byte[] { 65 }, 0, 1);
            writer.Close();
            foreign.Position = 0;
            Assert.Equal("sub/res/a.txt", ZipUtils.GetFileName(ZipUtils.UpdateZipEntryName(foreign, "sub")));
        }
    }
}
