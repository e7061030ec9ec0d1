/*
 * Packs a root .rdo or .rdt file together with its companion ".con" folder into a zip stream, and
 * unpacks such archives to a folder, to a single file or to a list of open streams. Files of other
 * types pass through unzipped. Every writer stores each entry name again as UTF-8 bytes in the
 * entry's extra field, and every reader prefers that name through GetUnicodeName. Output goes to a
 * MemoryStream or to a file in a fresh GUID-named folder under the RMS temp directory, chosen by
 * comparing sizes with CompressToMemoryLimit. Before any file is written for an entry, extraction
 * checks with EnsureInsideDirectory that its path stays inside the target folder. Returned streams
 * are rewound to position 0 and belong to the caller; most methods close the stream they were
 * given.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using ErrorCode = Obrefen.CalveLor.Rms.ErrorCode;
using Utilities = Obrefen.CalveLor.Rms.Utils;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms
{
    /// <summary>
    /// This class contains functions to zip and unzip.
    /// </summary>
    public sealed class ZipUtils
    {
        #region Constructor
        /// <summary>
        /// Private constructor
        /// </summary>
        private ZipUtils()
        {
        }
        #endregion

        #region Constants
        /// <summary>
        /// Compression Level
        /// </summary>
        public const int CompressLevel = 0;

        /// <summary>
        /// Compression Level for Resource Catalogs
        /// </summary>
        private const int CatalogCompressLevel = 7;

        /// <summary>
        /// Local file entry signature.
        /// </summary>
        private const int LOCSIG = 0x04034b50; // "PK\003\004"

        /// <summary>
        /// File's extension for a ZIP file
        /// </summary>
        private const string FileTypeZip = ".zip";

        /// <summary>
        /// File's extension for a RDO file
        /// </summary>
        private const string FileTypeRdo = ".rdo";

        /// <summary>
        /// File's extension for a RDT file
        /// </summary>
        private const string FileTypeRdt = ".rdt";

        /// <summary>
        /// Base name for a subdirectory containing resource files
        /// </summary>
        private const string SubDirectoryRdo = ".con";

        /// <summary>
        /// Temporary file name.
        /// </summary>
        private const string TempFileName = "temp.dat";

        /// <summary>
        /// Search pattern to select all files during directory search.
        /// </summary>
        private const string SearchAll = "*.*";

        /// <summary>
        ///  Forward slash.
        /// </summary>
        private const char ForwardSlash = '/';

        /// <summary>
        ///  Back slash.
        /// </summary>
        private const char BackwardSlash = '\\';

        /// <summary>
        /// Number of bytes to read and write at a time.
        /// </summary>
        private const int BufferSize = 65536;

        /// <summary>
        /// Memory limit in bytes used to determine whether a compressed file
        /// is stored in memory or on the hard disk during the compression
        /// process, approximately 10MB/10,000,000B.
        /// </summary>
        private const long CompressToMemoryLimit = 10000000;

        /// <summary>
        /// Memory limit in bytes used to determine whether an unzipped file
        /// is stored in memory or on the hard disk during the uncompression
        /// process, approximately 1MB/1,000,000B.
        /// </summary>
        private const long UncompressToMemoryLimit = 1000000;

        /// <summary>
        /// Log category used for unzip messages.
        /// </summary>
        private const string UnzipLogCategory = "RMS.CORE.UNZIP";
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the entry name, preferring the UTF-8 name stored in the extra data.
        /// </summary>
        /// <param name="ze">The zip entry.</param>
        /// <returns>The entry name.</returns>
        private static string GetUnicodeName(ZipEntry ze)
        {
            // Every writer in this class puts only the UTF-8 bytes of the entry name in the extra
            // field. Other writers keep standard extra fields there, such as a timestamp, which
            // decode with control characters; such entries use their header name.
            if (ze.ExtraData != null)
            {
                // Decodes the whole extra field as UTF-8. For entries written by this class, this
                // gives back exactly the string that was encoded, for example "model.con/a.png".
                string name = Encoding.UTF8.GetString(ze.ExtraData);
                // Every character is checked. One control character anywhere means the field holds
                // binary data of another kind, so the whole decoded string is discarded rather
                // than trimmed.
                foreach (char c in name)
                {
                    if (char.IsControl(c))
                    {
                        return ze.Name;
                    }
                }
                // Reached only when every decoded character is printable, so the extra-field name
                // replaces the header name.
                return name;
            }
            // An entry with no extra field at all uses the name from its local header.
            return ze.Name;
        }

        /// <summary>
        /// Ensures that an extracted entry path lies within the output directory.
        /// </summary>
        /// <param name="baseDir">The output directory.</param>
        /// <param name="path">The path of the extracted entry.</param>
        private static void EnsureInsideDirectory(string baseDir, string path)
        {
            // The separator is appended below to both paths, so the prefix test compares whole
            // folder names.
            string separator = Path.DirectorySeparatorChar.ToString();
            // A null or empty base is treated as the current directory, because GetFullPath throws
            // on an empty string.
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!fullBase.EndsWith(separator))
            {
                // Without this, base "C:\out" would accept "C:\out2\x", since "C:\out" is a prefix
                // of it. "C:\out\" is not.
                fullBase += separator;
            }
            // GetFullPath resolves relative parts and ".." segments. For example,
            // "C:\out\..\x.txt" becomes "C:\x.txt", which fails the test below.
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith(separator))
            {
                // Adding the separator to the path as well lets a path equal to the base folder
                // itself pass.
                fullPath += separator;
            }
            // The comparison ignores case, so "C:\OUT\a.png" is accepted under the base "C:\out".
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                Strings strings = new Strings();
                string msg = strings.GetError(ErrorCode.ZipException.ToString());
                // Callers run this check before creating the entry's folder or file, so a rejected
                // name writes nothing. Entries extracted earlier in the same call stay on disk.
                throw new ConnectorException(ErrorCode.ZipException, msg);
            }
        }

        /// <summary>
        /// Gets the size of the root file plus the files of its resource subdirectory.
        /// </summary>
        /// <param name="filename">File name of the root file.</param>
        /// <returns>The total size in bytes.</returns>
        private static long GetRdoFileSize(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            // The total starts with the root file's own length. ZipFile has already checked that
            // this file exists.
            long size = fi.Length;
            string rootPath = Path.GetDirectoryName(filename);
            // The companion folder sits beside the root file and has its name without the
            // extension plus ".con". For example, "C:\d\model.rdo" gives "C:\d\model.con".
            string subDir = Path.Combine(rootPath, Path.GetFileNameWithoutExtension(filename) + SubDirectoryRdo);
            // Only files directly inside the folder are summed; files in nested folders add
            // nothing. Directory.GetFiles throws DirectoryNotFoundException when the folder is
            // absent.
            foreach (string file in Directory.GetFiles(subDir, SearchAll))
            {
                fi = new FileInfo(file);
                size += fi.Length;
            }
            // ZipFile compares this total with CompressToMemoryLimit to pick memory or a temp
            // file.
            return size;
        }

        /// <summary>
        /// Adds all files of a directory and its subdirectories to the zip stream.
        /// </summary>
        /// <param name="rootDir">Directory to add.</param>
        /// <param name="rootLength">Length of the path prefix removed from entry names.</param>
        /// <param name="zipOutputStream">Zip stream to write to.</param>
        private static void RecurseDirectory(string rootDir, int rootLength, ZipOutputStream zipOutputStream)
        {
            // One buffer serves all files at this level; each recursive call allocates its own.
            byte[] buffer = new byte[BufferSize];
            int length;
            foreach (string file in Directory.GetFiles(rootDir, SearchAll))
            {
                // rootLength removes the root file's directory plus one separator, so names start
                // at the companion folder. For example, "C:\d\model.con\img\a.png" with rootLength
                // 5 gives "model.con\img\a.png", then "model.con/img/a.png".
                string entryName = file.Substring(rootLength).Replace(BackwardSlash, ForwardSlash);
                ZipEntry zipEntry = new ZipEntry(entryName);
                // The same name goes into the extra field as UTF-8 bytes, which GetUnicodeName
                // reads back on extraction.
                zipEntry.ExtraData = Encoding.UTF8.GetBytes(entryName);
                if (CommonLogger.IsLogging())
                {
                    CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", zipEntry.Name));
                }

                // The source file is opened before PutNextEntry, so a file that cannot be opened
                // starts no entry.
                FileStream fileStream = File.OpenRead(file);
                // PutNextEntry also closes the previous entry, so every file except the last one
                // written is completed here.
                zipOutputStream.PutNextEntry(zipEntry);
                try
                {
                    // Data is copied in chunks of at most BufferSize bytes. A 150,000-byte file
                    // goes out as 65,536 + 65,536 + 18,928 bytes.
                    while ((length = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        zipOutputStream.Write(buffer, 0, length);
                    }
                }
                finally
                {
                    // The source closes even when a write fails, and the exception then reaches
                    // the caller's catch.
                    fileStream.Close();
                }
            }

            // Subfolders are handled after the files of this folder. Passing the same rootLength
            // keeps every name relative to the root file's directory at any depth.
            foreach (string directory in Directory.GetDirectories(rootDir, SearchAll))
            {
                RecurseDirectory(directory, rootLength, zipOutputStream);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Compresses the specified stream.
        /// </summary>
        /// <param name="fileName">File name of the RDO or RDT root file.</param>
        /// <returns>The compressed file as a stream.</returns>
        public static Stream ZipFile(string fileName)
        {
            // The trace text is formatted only when tracing is on, which avoids the String.Format
            // cost otherwise.
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(
                    String.Format(CultureInfo.CurrentCulture, "File Name: {0}", fileName));
            }

            FileInfo fi = new FileInfo(fileName);
            // A missing root file fails with FileNotFound, with the file name formatted into the
            // localized message, before any temp folder is made.
            if (!fi.Exists)
            {
                Strings strings = new Strings();
                string msg = strings.GetError(ErrorCode.FileNotFound.ToString());
                throw new ConnectorException(
                    ErrorCode.FileNotFound,
                    String.Format(CultureInfo.CurrentCulture, msg, fileName));
            }

            // The extension alone decides whether the file is zipped. Only .rdo and .rdt, compared
            // without regard to case, are packed with their companion folder.
            string extension = Path.GetExtension(fileName);

            Stream compressedStream = null;
            if ((string.Compare(extension, FileTypeRdo, true, CultureInfo.CurrentCulture) != 0) &&
                (string.Compare(extension, FileTypeRdt, true, CultureInfo.CurrentCulture) != 0))
            {
                // Other files are copied into a new GUID-named folder, so two calls never write to
                // the same copy path.
                string tempPath = Path.Combine(Utilities.GetRmsTempDirectory(), Guid.NewGuid().ToString());
                DirectoryInfo tempDir = new DirectoryInfo(tempPath);
                if (!tempDir.Exists)
                {
                    tempDir.Create();
                }

                string tempFileName = Path.Combine(tempPath, Path.GetFileName(fileName));
                // Overwrite is allowed. The caller gets a read stream on the plain copy, not a
                // zip. Errors here are not wrapped in ConnectorException, because this code lies
                // outside the try below.
                File.Copy(fileName, tempFileName, true);
                compressedStream = File.OpenRead(tempFileName);

                // This return happens before the try, so its finally never runs and TraceExit must
                // be called here.
                CommonLogger.TraceExit();
                return compressedStream;
            }

            // This runs before the try, so a missing companion folder surfaces as
            // DirectoryNotFoundException rather than ZipException. The total sets the destination:
            // 12,000,000 bytes goes to a temp file, 4,000,000 bytes to memory.
            long fileSize = GetRdoFileSize(fileName);

            ZipOutputStream zipOutputStream = null;
            byte[] buffer = new byte[BufferSize];
            try
            {
                // The limit is compared with the uncompressed total. At level 0 the archive is
                // roughly that size plus headers.
                if (fileSize > CompressToMemoryLimit)
                {
                    string tempPath = Path.Combine(Utilities.GetRmsTempDirectory(), Guid.NewGuid().ToString());
                    DirectoryInfo tempDir = new DirectoryInfo(tempPath);
                    if (!tempDir.Exists)
                    {
                        tempDir.Create();
                    }

                    // The temp file is the root name plus ".zip" in its own GUID folder. The
                    // caller owns the open stream, and the file remains on disk after it is
                    // closed.
                    string tempFileName = Path.Combine(tempPath, Path.GetFileNameWithoutExtension(fileName) + FileTypeZip);
                    compressedStream = File.Create(tempFileName);
                }
                else
                {
                    compressedStream = new MemoryStream();
                }

                // Closing the ZipOutputStream would also close compressedStream, so the success
                // path only finishes it.
                zipOutputStream = new ZipOutputStream(compressedStream);
                // Level 0 is the lowest compression level. Zip64 is turned off so headers stay in
                // the classic format.
                zipOutputStream.SetLevel(CompressLevel);
                zipOutputStream.UseZip64 = UseZip64.Off;

                // The root file's directory is the base against which every entry name is made
                // relative.
                string rootFilterName = Path.GetDirectoryName(fileName);
                string rootDir = Path.Combine(rootFilterName, Path.GetFileNameWithoutExtension(fileName) + SubDirectoryRdo);

                // Companion-folder entries are written first and the root file last. The
                // directory-extracting UnzipStream overloads return the last top-level entry,
                // which is then this root file.
                RecurseDirectory(rootDir, rootFilterName.Length + 1, zipOutputStream);

                FileStream fileStream = File.OpenRead(fileName);
                // The root entry is the bare file name with no folder, for example "model.rdo".
                string entryName = Path.GetFileName(fileName);
                ZipEntry zipEntry = new ZipEntry(entryName);
                zipEntry.ExtraData = Encoding.UTF8.GetBytes(entryName);
                if (CommonLogger.IsLogging())
                {
                    CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", entryName));
                }
                // Opening the root entry here also completes the last entry written by
                // RecurseDirectory.
                zipOutputStream.PutNextEntry(zipEntry);

                int length;
                try
                {
                    while ((length = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        zipOutputStream.Write(buffer, 0, length);
                    }
                }
                finally
                {
                    // The root file closes even if copying it fails; the catch then discards the
                    // partial archive.
                    fileStream.Close();
                }

                // CloseEntry completes the root entry. Finish writes the central directory but,
                // unlike Close, leaves compressedStream open for the caller.
                zipOutputStream.CloseEntry();
                zipOutputStream.Finish();

                // Rewinding is needed both for the caller's first read and because IsZipStream
                // only accepts streams at position 0.
                compressedStream.Seek(0, SeekOrigin.Begin);

                return compressedStream;
            }
            catch (Exception e)
            {
                // Either stream may still be null, depending on where the failure happened.
                // Closing the zip stream also closes compressedStream, and the second Close has no
                // further effect. A partly written temp file stays on disk.
                if (zipOutputStream != null)
                {
                    zipOutputStream.Close();
                }
                if (compressedStream != null)
                {
                    compressedStream.Close();
                }
                Strings strings = new Strings();
                string msg = strings.GetError(ErrorCode.ZipException.ToString());
                // Any failure inside the try is rethrown as ZipException, with the original
                // exception kept as the inner exception.
                throw new ConnectorException(
                    ErrorCode.ZipException,
                    msg,
                    e);
            }
            finally
            {
                // This finally runs TraceExit on both the return and the throw paths of the
                // zipping branch.
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Compresses an array of streams. All streams in the array are assumed
        /// to have a common parent directory. The entry names within the ZIP file
        /// will be relative to that directory.
        /// </summary>
        /// <param name="streams">A set of streams representing the files to be zipped.</param>
        /// <returns>Stream representing the zip file.</returns>
        public static Stream ZipStream(FileStream[] streams)
        {
            CommonLogger.TraceEntry();

            // A single stream comes back as the same object: it is not zipped, rewound or closed.
            // Only arrays of two or more streams produce a zip.
            if (streams.Length == 1)
            {
                CommonLogger.TraceExit();

                return streams[0];
            }

            // The last stream's directory is the common root. Every stream's Name must start with
            // that directory plus one separator, or the Substring below yields wrong names.
            string mainFile = streams[streams.Length - 1].Name;
            string rootPath = Path.GetDirectoryName(mainFile);
            string tempPath = Path.Combine(Utilities.GetRmsTempDirectory(), Guid.NewGuid().ToString());

            Stream compressedStream;
            long fileSize = 0;
            int index;

            // The sum uses each stream's full Length, whatever its current position.
            for (index = 0; index < streams.Length; index++)
            {
                fileSize += streams[index].Length;
            }

            if (fileSize > CompressToMemoryLimit)
            {
                DirectoryInfo tempDir = new DirectoryInfo(tempPath);
                if (!tempDir.Exists)
                {
                    tempDir.Create();
                }

                // tempPath is created only in this branch. The temp file takes the main file's own
                // name, for example "model.rdo", not a .zip name.
                string tempFileName = System.IO.Path.Combine(tempPath, System.IO.Path.GetFileName(mainFile));
                compressedStream = File.Create(tempFileName);
            }
            else
            {
                compressedStream = new MemoryStream();
            }

            // These are the same output settings ZipFile uses: level 0 and no Zip64.
            ZipOutputStream zipOutputStream = new ZipOutputStream(compressedStream);
            zipOutputStream.SetLevel(CompressLevel);
            zipOutputStream.UseZip64 = UseZip64.Off;

            int count;
            FileStream fileStream;
            string entryName;
            ZipEntry zipEntry;
            byte[] buffer;

            try
            {
                for (count = 0; count < streams.Length; count++)
                {
                    fileStream = streams[count];
                    // Unlike RecurseDirectory, backslashes are kept. For example,
                    // "C:\d\model.con\a.png" with rootPath "C:\d" becomes "model.con\a.png". The
                    // unzip methods split names on either separator.
                    entryName = fileStream.Name.Substring(rootPath.Length + 1);
                    zipEntry = new ZipEntry(entryName);
                    zipEntry.ExtraData = Encoding.UTF8.GetBytes(entryName);
                    if (CommonLogger.IsLogging())
                    {
                        CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", entryName));
                    }

                    zipOutputStream.PutNextEntry(zipEntry);

                    // A fresh buffer is allocated for each input stream, although one would serve
                    // them all.
                    buffer = new byte[BufferSize];

                    int length;
                    try
                    {
                        // Reading starts at each stream's current position, so a stream that was
                        // already partly read contributes only the rest of its data.
                        while ((length = fileStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            zipOutputStream.Write(buffer, 0, length);
                        }
                    }
                    finally
                    {
                        // Each input is closed right after its copy, whether or not the copy
                        // succeeds. On success, every stream in the array ends up closed.
                        fileStream.Close();
                    }
                }

                // One CloseEntry after the loop completes the last entry, because each
                // PutNextEntry completed the previous one.
                zipOutputStream.CloseEntry();
                zipOutputStream.Finish();

                // The result is rewound so the caller and IsZipStream see it from its first byte.
                compressedStream.Seek(0, SeekOrigin.Begin);

                return compressedStream;
            }
            catch (Exception e)
            {
                // On failure the output is closed and any temp file stays on disk. Input streams
                // the loop had not yet reached stay open.
                zipOutputStream.Close();
                compressedStream.Close();
                Strings strings = new Strings();
                string msg = strings.GetError(ErrorCode.ZipException.ToString());
                throw new ConnectorException(ErrorCode.ZipException, msg, e);
            }
            finally
            {
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Determines whether the input stream is a zip file.
        /// </summary>
        /// <param name="stream">Input stream to evaluate.</param>
        /// <returns>True if the input stream is the stream of a zip file
        /// and false otherwise.</returns>
        public static bool IsZipStream(Stream stream)
        {
            // This rejects null, streams under four bytes and streams not at position 0. A zip
            // that was already partly read is reported as not a zip, so callers must rewind first.
            // Position and Length throw NotSupportedException on streams that cannot seek.
            if (stream == null || stream.Position != 0 ||
                stream.Length < 4)
            {
                return false;
            }

            int bh = 4;
            byte[] inbuf = new byte[bh];
            // Only the first four bytes are read, enough for the local file header signature.
            stream.Read(inbuf, 0, bh);
            // Seeking back leaves the stream where it started, so ZipInputStream or a raw copy
            // afterwards reads it from the beginning.
            stream.Seek(0, SeekOrigin.Begin);

            // BitConverter uses the machine's byte order. On little-endian machines the bytes 'P',
            // 'K', 3, 4 give LOCSIG. An archive that begins with another record, such as an empty
            // zip, is reported as not a zip.
            int loc = System.BitConverter.ToInt32(inbuf, 0);
            if (loc == LOCSIG)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uncompresses the specified stream.
        /// </summary>
        /// <param name="stream">The stream to uncompress.</param>
        /// <param name="outputdirectory">Where to write the file to.</param>
        /// <returns>The name of the output file.</returns>
        public static string UnzipStream(Stream stream, string outputdirectory)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(
                    String.Format(CultureInfo.CurrentCulture, "Output Directory = {0}", outputdirectory));
            }
            // This info message is written to UnzipLogCategory whatever the trace setting.
            CommonLogger.LogInfo(UnzipLogCategory, "This is UnzipStream(Stream, outputDirectory={0})", outputdirectory) ;

            // Input that is not a zip is stored as a single file instead of being extracted.
            if (!IsZipStream(stream))
            {
                // Non-file streams are saved as "temp.dat" in the output folder, so a second call
                // with the same folder overwrites the first result.
                string outputfile = Path.Combine(outputdirectory, ZipUtils.TempFileName);

                FileStream fs = stream as FileStream;
                if (fs != null)
                {
                    // A FileStream already lies on disk. Its own path is returned and it is
                    // closed; nothing is copied and the output folder is not used.
                    outputfile = fs.Name;
                    fs.Close();
                }
                else
                {
                    // Other streams are copied from their current position into temp.dat. This
                    // branch does not close them.
                    DirectoryInfo outdir = new DirectoryInfo(outputdirectory);
                    if (!outdir.Exists)
                    {
                        outdir.Create();
                    }

                    FileStream outfile = null;
                    int length;
                    byte[] buffer = new byte[BufferSize];
                    try
                    {
                        outfile = File.Create(outputfile);
                        while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outfile.Write(buffer, 0, length);
                        }
                    }
                    finally
                    {
                        if (outfile != null)
                        {
                            outfile.Close();
                        }
                    }
                }

                // The early return skips the finally below, which belongs to the extraction try,
                // so TraceExit is called here.
                CommonLogger.TraceExit();
                return outputfile;
            }

            ZipInputStream zipInputStream = new ZipInputStream(stream);
            try
            {
                DirectoryInfo outdir = new DirectoryInfo(outputdirectory);
                if (!outdir.Exists)
                {
                    outdir.Create();
                }

                // This stays empty, and an empty string is returned, when every entry sits in a
                // subfolder or the archive has no entries.
                string lastFile = string.Empty;

                byte[] buffer = new byte[BufferSize];
                ZipEntry entry;
                // GetNextEntry positions the reader at the next entry's data and returns null
                // after the last entry.
                while ((entry = zipInputStream.GetNextEntry()) != null)
                {
                    string entryName = GetUnicodeName(entry);

                    if (CommonLogger.IsLogging())
                    {
                        CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", entryName));
                    }

                    // Backslash is searched first, and '/' only when the name has no backslash.
                    // This splits the names ZipStream writes with backslashes and those the other
                    // writers store with slashes.
                    int loc = entryName.LastIndexOf(BackwardSlash);
                    if (loc == -1)
                    {
                        loc = entryName.LastIndexOf(ForwardSlash);
                    }

                    string localOut = outputdirectory;
                    // The test is loc > 1, so a separator at index 0 or 1 (such as "x/a.png")
                    // sends the whole name to the else branch, where it counts as top-level.
                    if (loc > 1)
                    {
                        localOut = Path.Combine(localOut, entryName.Substring(0, loc));
                        // For "model.con/img/a.png", loc is 13. localOut becomes out\model.con/img
                        // and the file path out\model.con/img\a.png; Windows accepts mixed
                        // separators.
                        entryName = Path.Combine(localOut, entryName.Substring(loc + 1));
                    }
                    else
                    {
                        entryName = Path.Combine(localOut, entryName);
                        // Only top-level entries update lastFile. With several of them the last
                        // one wins, which for archives from ZipFile is the root file, for example
                        // out\model.rdo.
                        lastFile = entryName;
                    }

                    // The check comes before any folder or file is created. A name such as
                    // "..\x.txt" resolves outside the output folder and stops extraction with
                    // ZipException.
                    EnsureInsideDirectory(outputdirectory, entryName);

                    // DirectoryInfo.Create builds every missing folder along the entry's path.
                    outdir = new DirectoryInfo(localOut);
                    if (!outdir.Exists)
                    {
                        outdir.Create();
                    }

                    FileStream outfile = null;

                    int length;
                    try
                    {
                        // File.Create truncates any existing file with the same path, so repeated
                        // names overwrite each other.
                        outfile = File.Create(entryName);

                        // ZipInputStream.Read returns 0 at the end of the current entry, so this
                        // loop copies only this entry's decompressed data.
                        while ((length = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outfile.Write(buffer, 0, length);
                        }
                    }
                    finally
                    {
                        if (outfile != null)
                        {
                            outfile.Close();
                        }
                    }
                }
                return lastFile;
            }
            finally
            {
                // On both success and failure, the zip reader and the caller's stream are closed
                // and TraceExit runs.
                zipInputStream.Close();
                if (stream != null)
                {
                    stream.Close();
                }
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Uncompresses the specified stream.
        /// </summary>
        /// <param name="stream">The zip stream to uncompress.</param>
        /// <param name="outputdirectory">Where to write the file to.</param>
        /// <returns>The name of the output file.</returns>
        public static string UnzipStream(NamedStream stream, string outputdirectory)
        {
            CommonLogger.LogInfo(UnzipLogCategory, "This is UnzipStream(NamedStream with stream.Name={0}, outputdirectory={1})", stream.Name, outputdirectory);
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(
                    String.Format(CultureInfo.CurrentCulture, "Output Directory = {0}", outputdirectory));
            }
            
            // The extension comes from the NamedStream's name, not from its content.
            string extension = Path.GetExtension(stream.Name);

            // Only zip content whose name ends in .rdo or .rdt, in any case, is extracted. For
            // example, a zip named "pack.zip" is stored whole, while one named "Model.RDO" is
            // unpacked.
            bool isZipStream = IsZipStream(stream.Stream);
            if (!isZipStream ||
                (isZipStream && (string.Compare(extension, FileTypeRdo, true, CultureInfo.CurrentCulture) != 0) &&
                 (string.Compare(extension, FileTypeRdt, true, CultureInfo.CurrentCulture) != 0)))
            {
                // The default output name is the stream name's file part in the output folder, for
                // example out\pack.zip.
                string outputfile = Path.Combine(outputdirectory, Path.GetFileName(stream.Name));

                FileStream fs = stream.Stream as FileStream;
                if (fs != null)
                {
                    // When the wrapped stream is a FileStream, its own path is returned and
                    // nothing is copied.
                    outputfile = fs.Name;
                    fs.Close();
                }
                else
                {
                    DirectoryInfo outdir = new DirectoryInfo(outputdirectory);
                    if (!outdir.Exists)
                    {
                        outdir.Create();
                    }

                    FileStream outfile = null;
                    int length;
                    byte[] buffer = new byte[BufferSize];
                    try
                    {
                        outfile = File.Create(outputfile);
                        // The copy goes through the NamedStream's own Read, from its current
                        // position. The NamedStream is not closed in this branch.
                        while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outfile.Write(buffer, 0, length);
                        }
                    }
                    finally
                    {
                        if (outfile != null)
                        {
                            outfile.Close();
                        }
                    }
                }

                // TraceExit is called here because this return is outside the try whose finally
                // would call it.
                CommonLogger.TraceExit();
                return outputfile;
            }

            // From here on, extraction follows the Stream overload, reading the wrapped stream.
            ZipInputStream zipInputStream = new ZipInputStream(stream.Stream);
            try
            {
                DirectoryInfo outdir = new DirectoryInfo(outputdirectory);
                if (!outdir.Exists)
                {
                    outdir.Create();
                }

                string lastFile = string.Empty;

                byte[] buffer = new byte[BufferSize];
                ZipEntry entry;
                while ((entry = zipInputStream.GetNextEntry()) != null)
                {
                    // The name comes from the extra field when present, otherwise from the header.
                    string entryName = GetUnicodeName(entry);

                    if (CommonLogger.IsLogging())
                    {
                        CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", entryName));
                    }

                    // Names are split at the last backslash, or at the last '/' if there is none.
                    int loc = entryName.LastIndexOf(BackwardSlash);
                    if (loc == -1)
                    {
                        loc = entryName.LastIndexOf(ForwardSlash);
                    }

                    string localOut = outputdirectory;
                    // As in the Stream overload, only a separator beyond index 1 gives the entry
                    // its own subfolder.
                    if (loc > 1)
                    {
                        localOut = Path.Combine(localOut, entryName.Substring(0, loc));
                        entryName = Path.Combine(localOut, entryName.Substring(loc + 1));
                    }
                    else
                    {
                        entryName = Path.Combine(localOut, entryName);
                        // The last top-level entry becomes the return value, normally the root
                        // .rdo or .rdt file.
                        lastFile = entryName;
                    }

                    // An entry resolving outside outputdirectory aborts with ZipException before
                    // anything is written for it.
                    EnsureInsideDirectory(outputdirectory, entryName);

                    outdir = new DirectoryInfo(localOut);
                    if (!outdir.Exists)
                    {
                        outdir.Create();
                    }

                    FileStream outfile = null;

                    int length;
                    try
                    {
                        // An existing file with the same path is truncated and overwritten.
                        outfile = File.Create(entryName);

                        while ((length = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outfile.Write(buffer, 0, length);
                        }
                    }
                    finally
                    {
                        if (outfile != null)
                        {
                            outfile.Close();
                        }
                    }
                }
                return lastFile;
            }
            finally
            {
                // Closes the reader and the NamedStream itself on every path out of extraction.
                zipInputStream.Close();
                if (stream != null)
                {
                    stream.Close();
                }
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Uncompresses the specified stream.
        /// </summary>
        /// <param name="stream">The stream uncompress.</param>
        /// <param name="fileName">The name of the output file.</param>
        public static void UnzipStreamToFile(Stream stream, string fileName)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(
                    String.Format(CultureInfo.CurrentCulture, "File Name = {0}", fileName));
            }
            // The output path is logged under UnzipLogCategory.
            CommonLogger.LogInfo(UnzipLogCategory, "This is UnzipStreamToFile(Stream, string fileName={0})", fileName);

            FileStream fileStream = null;
            ZipInputStream zipInputStream = null;
            ZipEntry entry = null;

            try
            {
                // Only zip content gets a reader, and only its first entry is read; any later
                // entries are ignored.
                if (IsZipStream(stream))
                {
                    zipInputStream = new ZipInputStream(stream);
                    entry = zipInputStream.GetNextEntry();
                }

                // The output file is created, and truncated, before anything is copied, so it
                // exists even when nothing is written to it.
                fileStream = File.Create(fileName);

                int length;
                // A null entry covers both non-zip input and a zip with no entries. In the second
                // case the raw copy continues from wherever the reader left the underlying stream.
                if (entry == null)
                {
                    byte[] buffer = new byte[BufferSize];
                    while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fileStream.Write(buffer, 0, length);
                    }
                }
                else
                {
                    byte[] buffer = new byte[BufferSize];
                    // Copies the first entry's decompressed bytes until the reader reports the end
                    // of that entry.
                    while ((length = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        fileStream.Write(buffer, 0, length);
                    }
                }
            }
            finally
            {
                // The output file closes first, then the reader and finally the input stream, on
                // success or failure.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (zipInputStream != null)
                {
                    zipInputStream.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Uncompresses the specified stream into a list of file streams.
        /// </summary>
        /// <param name="stream">The stream to uncompress.</param>
        /// <returns>The list of streams.</returns>
        public static IList UnzipStream(Stream stream)
        {
            CommonLogger.TraceEntry();
            CommonLogger.LogInfo(UnzipLogCategory, "This is UnzipStream(Stream)");

            // The list is untyped. Its items are the original stream or the FileStreams extracted
            // below.
            ArrayList streams = new ArrayList();
            if (!IsZipStream(stream))
            {
                // Non-zip input comes back as the list's only item, neither rewound nor closed.
                streams.Add(stream);
                CommonLogger.TraceExit();
                return streams;
            }

            FileStream fs = stream as FileStream;
            if (fs != null)
            {
                string extension = Path.GetExtension(fs.Name);
                CommonLogger.LogInfo(UnzipLogCategory, "The stream is really a fileStream with name {0}, extension {1}", fs.Name, extension);
                // A zip FileStream named with another extension, for example "pack.zip", is
                // returned whole. A FileStream named .rdo or .rdt, and any non-file zip stream, is
                // extracted below.
                if ((string.Compare(extension, FileTypeRdo, true, CultureInfo.CurrentCulture) != 0) &&
                    (string.Compare(extension, FileTypeRdt, true, CultureInfo.CurrentCulture) != 0))
                {
                    streams.Add(stream);
                    CommonLogger.TraceExit();
                    return streams;
                }
            }

            CommonLogger.LogInfo(UnzipLogCategory, "Blargh, the stream was not a filestream.  I'll have to unzip it.");
            ZipInputStream zipInputStream = new ZipInputStream(stream);
            try
            {
                // The GUID folder is not created here; it comes into being when the first entry's
                // folder is created, since DirectoryInfo.Create makes missing parents.
                string tempPath = Path.Combine(Utilities.GetRmsTempDirectory(), Guid.NewGuid().ToString());

                byte[] buffer = new byte[BufferSize];
                ZipEntry entry;
                while ((entry = zipInputStream.GetNextEntry()) != null)
                {
                    string entryName = GetUnicodeName(entry);

                    if (CommonLogger.IsLogging())
                    {
                        CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", entryName));
                    }

                    int loc = entryName.LastIndexOf(BackwardSlash);
                    if (loc == -1)
                    {
                        loc = entryName.LastIndexOf(ForwardSlash);
                    }

                    // Entries are placed under the temp folder with the same split as the
                    // directory overloads.
                    string localOut = tempPath;
                    if (loc > 1)
                    {
                        localOut = Path.Combine(localOut, entryName.Substring(0, loc));
                        entryName = Path.Combine(localOut, entryName.Substring(loc + 1));
                    }
                    else
                    {
                        entryName = Path.Combine(localOut, entryName);
                    }

                    // An entry resolving outside the temp folder aborts with ZipException. Streams
                    // already added stay open, and the list is not returned.
                    EnsureInsideDirectory(tempPath, entryName);

                    DirectoryInfo outdir = new DirectoryInfo(localOut);
                    if (!outdir.Exists)
                    {
                        outdir.Create();
                    }

                    // Each extracted file stays open and passes to the caller through the list.
                    // The files remain in the temp folder after the streams are closed.
                    FileStream outfile = File.Create(entryName);
                    int length;
                    while ((length = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outfile.Write(buffer, 0, length);
                    }
                    // Rewinding lets the caller read each extracted file from the start.
                    outfile.Seek(0, SeekOrigin.Begin);
                    streams.Add(outfile);
                }
                // List order follows archive order, which puts the root file last for archives
                // from ZipFile.
                return streams;
            }
            finally
            {
                // The input and the reader are closed; the extracted streams are independent of
                // them and stay open.
                zipInputStream.Close();
                if (stream != null)
                {
                    stream.Close();
                }
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Uncompresses the specified named stream into a list of named streams.
        /// </summary>
        /// <param name="stream">The stream to uncompress.</param>
        /// <returns>The list of named streams.</returns>
        public static IList UnzipStream(NamedStream stream)
        {
            CommonLogger.TraceEntry();
            CommonLogger.LogInfo(UnzipLogCategory, "This is UnzipStream(NamedStream with Stream.Name={0})", stream.Name);

            ArrayList streams = new ArrayList();
            string extension = Path.GetExtension(stream.Name);

            bool isZipStream = IsZipStream(stream.Stream);
            // This is the same rule as the NamedStream directory overload: only zip content named
            // .rdo or .rdt is unpacked.
            if (!isZipStream ||
                (isZipStream && (string.Compare(extension, FileTypeRdo, true, CultureInfo.CurrentCulture) != 0) &&
                 (string.Compare(extension, FileTypeRdt, true, CultureInfo.CurrentCulture) != 0)))
            {
                // Reading Length here requires the wrapped stream to be seekable.
                CommonLogger.LogInfo(UnzipLogCategory, "Looks like a non-RDO/RDT.  Just returning directly; size = {0}.", stream.Stream.Length);
                // The original NamedStream itself is returned, not its inner stream, and it is not
                // closed.
                streams.Add(stream);
                CommonLogger.TraceExit();
                return streams;
            }

            CommonLogger.LogInfo(UnzipLogCategory, "Performing RDO extraction.");
            ZipInputStream zipInputStream = new ZipInputStream(stream.Stream);
            try
            {
                // The temp folder is used only for large entries and is created on demand by
                // DirectoryInfo.Create.
                string tempPath = Path.Combine(Utilities.GetRmsTempDirectory(), Guid.NewGuid().ToString());

                byte[] buffer = new byte[BufferSize];
                ZipEntry entry;
                int length;
                while ((entry = zipInputStream.GetNextEntry()) != null)
                {
                    string entryName = GetUnicodeName(entry);

                    if (CommonLogger.IsLogging())
                    {
                        CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", entryName));
                    }

                    int loc = entryName.LastIndexOf(BackwardSlash);
                    if (loc == -1)
                    {
                        loc = entryName.LastIndexOf(ForwardSlash);
                    }

                    // The size comes from the entry header. Entries over 10,000,000 bytes go to a
                    // temp file, the rest to memory. A size of -1, which the library reports when
                    // the header lacks it, also goes to memory.
                    if (entry.Size > CompressToMemoryLimit)
                    {
                        string localOut = tempPath;
                        if (loc > 1)
                        {
                            localOut = Path.Combine(localOut, entryName.Substring(0, loc));
                            // For a large entry such as "model.con/big.bin", the file lands at
                            // temp\model.con\big.bin.
                            entryName = Path.Combine(localOut, entryName.Substring(loc + 1));
                        }
                        else
                        {
                            entryName = Path.Combine(localOut, entryName);
                        }

                        // Only entries written to disk need the containment check.
                        EnsureInsideDirectory(tempPath, entryName);

                        DirectoryInfo outdir = new DirectoryInfo(localOut);
                        if (!outdir.Exists)
                        {
                            outdir.Create();
                        }

                        FileStream outfile = File.Create(entryName);
                        while ((length = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outfile.Write(buffer, 0, length);
                        }
                        outfile.Seek(0, SeekOrigin.Begin);
                        // The file entry is wrapped with the one-argument NamedStream constructor,
                        // unlike the memory branch, which passes the name explicitly.
                        streams.Add(new NamedStream(outfile));
                    }
                    else
                    {
                        // Small entries are kept in memory under their archive-relative name, for
                        // example "model.con/a.png". No path check is needed because nothing is
                        // written to disk.
                        MemoryStream memoryStream = new MemoryStream();
                        while ((length = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            memoryStream.Write(buffer, 0, length);
                        }
                        // Each memory stream is rewound before being handed out.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        streams.Add(new NamedStream(memoryStream, entryName));
                    }
                }
                return streams;
            }
            finally
            {
                // The reader and the given NamedStream are closed; the returned streams stay open.
                zipInputStream.Close();
                if (stream != null)
                {
                    stream.Close();
                }
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Compresses a resource catalog stream into a zip with a single entry.
        /// </summary>
        /// <param name="input">The stream to compress.</param>
        /// <param name="id">Folder name of the entry.</param>
        /// <param name="name">File name of the entry.</param>
        /// <returns>Stream representing the zip file.</returns>
        public static Stream ZipStreamForCatalog(Stream input, string id, string name)
        {
            CommonLogger.TraceEntry();

            Stream compressedStream;
            // The input's total Length selects memory or a temp file; reading it requires a
            // seekable stream.
            if (input.Length > CompressToMemoryLimit)
            {
                string tempPath = Path.Combine(Utilities.GetRmsTempDirectory(), Guid.NewGuid().ToString());
                DirectoryInfo tempDir = new DirectoryInfo(tempPath);
                if (!tempDir.Exists)
                {
                    tempDir.Create();
                }

                // The temp file is named after the file part of name, not given a .zip name.
                string tempFileName = Path.Combine(tempPath, Path.GetFileName(name));
                compressedStream = File.Create(tempFileName);
            }
            else
            {
                compressedStream = new MemoryStream();
            }

            ZipOutputStream zipOutputStream = new ZipOutputStream(compressedStream);
            // Catalogs use level 7, which compresses more than the CompressLevel 0 used by the
            // other writers.
            zipOutputStream.SetLevel(CatalogCompressLevel);
            zipOutputStream.UseZip64 = UseZip64.Off;

            try
            {
                // The entry sits in a folder named by id. For example, id "abc" and name
                // "C:\x\cat.xml" give "abc\cat.xml", then "abc/cat.xml".
                string entryName = Path.Combine(id, Path.GetFileName(name)).Replace(BackwardSlash, ForwardSlash);
                ZipEntry zipEntry = new ZipEntry(entryName);
                zipEntry.ExtraData = Encoding.UTF8.GetBytes(entryName);
                if (CommonLogger.IsLogging())
                {
                    CommonLogger.LogDebug(String.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", entryName));
                }

                zipOutputStream.PutNextEntry(zipEntry);

                byte[] buffer = new byte[BufferSize];
                int length;
                try
                {
                    // Copying starts at the input's current position.
                    while ((length = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        zipOutputStream.Write(buffer, 0, length);
                    }
                }
                finally
                {
                    // The input is closed on every path, so the caller cannot reuse it afterwards.
                    input.Close();
                }

                // Finish writes the central directory but keeps compressedStream open for the
                // caller.
                zipOutputStream.CloseEntry();
                zipOutputStream.Finish();

                compressedStream.Seek(0, SeekOrigin.Begin);

                return compressedStream;
            }
            catch (Exception e)
            {
                // On failure the output is closed and any temp file is left on disk. The input was
                // already closed by the inner finally.
                zipOutputStream.Close();
                compressedStream.Close();
                Strings strings = new Strings();
                string msg = strings.GetError(ErrorCode.ZipException.ToString());
                throw new ConnectorException(ErrorCode.ZipException, msg, e);
            }
            finally
            {
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Rewrites a zip stream, placing every entry under the given subfolder.
        /// </summary>
        /// <param name="inputstream">The zip stream to rewrite.</param>
        /// <param name="subfolder">Subfolder to prefix the entry names with.</param>
        /// <returns>Stream representing the new zip file.</returns>
        public static Stream UpdateZipEntryName(Stream inputstream, string subfolder)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry(
                    String.Format(CultureInfo.CurrentCulture, "SubFolder = {0}", subfolder));
            }

            // The rewritten archive is always built in memory, whatever its size.
            ZipInputStream zipInputStream = new ZipInputStream(inputstream);
            MemoryStream compressedStream = new MemoryStream();
            ZipOutputStream zipOutputStream = new ZipOutputStream(compressedStream);
            // Entries are rewritten at level 0 even if the source archive compressed them.
            zipOutputStream.SetLevel(CompressLevel);
            zipOutputStream.UseZip64 = UseZip64.Off;

            try
            {
                byte[] buffer = new byte[BufferSize];
                int length;
                ZipEntry entry;
                while ((entry = zipInputStream.GetNextEntry()) != null)
                {
                    // The name is read from the extra field when present. The new entry below gets
                    // a fresh extra field holding the prefixed name.
                    string entryName = GetUnicodeName(entry);
                    // For subfolder "res" and entry "model.con/a.png", Path.Combine gives
                    // "res\model.con/a.png" on Windows, and slash conversion gives
                    // "res/model.con/a.png".
                    entryName = Path.Combine(subfolder, entryName).Replace(BackwardSlash, ForwardSlash);
                    ZipEntry newEntry = new ZipEntry(entryName);
                    newEntry.ExtraData = Encoding.UTF8.GetBytes(entryName);
                    zipOutputStream.PutNextEntry(newEntry);

                    // Data is decompressed on read and written again. Only the new name and the
                    // data carry over to each entry.
                    while ((length = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        zipOutputStream.Write(buffer, 0, length);
                    }
                }

                // This completes the last entry; each PutNextEntry completed the one before it.
                zipOutputStream.CloseEntry();
                zipOutputStream.Finish();

                compressedStream.Seek(0, SeekOrigin.Begin);

                return compressedStream;
            }
            catch (Exception e)
            {
                // On failure the memory output is discarded, and the finally still closes the
                // reader and the input.
                zipOutputStream.Close();
                compressedStream.Close();
                Strings strings = new Strings();
                string msg = strings.GetError(ErrorCode.ZipException.ToString());
                throw new ConnectorException(ErrorCode.ZipException, msg, e);
            }
            finally
            {
                // On both paths the reader and the input stream are closed. On success,
                // compressedStream stays open for the caller.
                zipInputStream.Close();
                if (inputstream != null)
                {
                    inputstream.Close();
                }
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Gets the name of the first entry of a zip stream.
        /// </summary>
        /// <param name="inputstream">The zip stream.</param>
        /// <returns>The name of the first entry.</returns>
        public static string GetFileName(Stream inputstream)
        {
            if (CommonLogger.IsTracing())
            {
                CommonLogger.TraceEntry();
            }

            // The reader is never closed here, because closing it would close the caller's stream,
            // which the finally rewinds for reuse instead.
            ZipInputStream zipInputStream = new ZipInputStream(inputstream);
            try
            {
                try
                {
                    // Only the first entry header is read.
                    ZipEntry entry = zipInputStream.GetNextEntry();
                    // An empty or unreadable archive throws here. The catch below wraps this
                    // exception in a second ZipException, so the caller sees it as the inner
                    // exception.
                    if (entry == null)
                    {
                        Strings strings = new Strings();
                        string msg = strings.GetError(ErrorCode.ZipException.ToString());
                        throw new ConnectorException(ErrorCode.ZipException, msg);
                    }
                    // For an archive from ZipFile this is a companion-folder file, or the root
                    // file when that folder is empty.
                    return GetUnicodeName(entry);
                }
                catch (Exception e)
                {
                    Strings strings = new Strings();
                    string msg = strings.GetError(ErrorCode.ZipException.ToString());
                    // Every failure, including input that is not a zip, reaches the caller as
                    // ZipException.
                    throw new ConnectorException(ErrorCode.ZipException, msg, e);
                }
            }
            finally
            {
                if (inputstream != null)
                {
                    // The stream is rewound so the caller can read it again from the start; this
                    // requires a seekable stream.
                    inputstream.Seek(0, SeekOrigin.Begin);
                }
                CommonLogger.TraceExit();
            }
        }
        #endregion
    }
}
