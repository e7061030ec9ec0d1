/*
 * Keeps an RDO file on a WebDAV server in step with a sibling folder named after it with a ".con"
 * extension, which holds its companion files, among them the print-instruction files ending .xjt,
 * .xpf and .ojt. The public methods find that folder through GetConFolderUrl, which lists the
 * parent collection and matches names without regard to case. Store unpacks a zip stream onto the
 * server, and GetContentStream packs the RDO and its folder back into a zip in a temp file. Each
 * packed entry also carries its name in the extra data, which Store reads back. Rename,
 * DeleteConFolder and the print-instruction methods keep the folder and file names tied to the RDO
 * name. The only state is the WebDAV client, which every ListHandler built here also uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;


namespace Obrefen.CalveLor.Rms.WD
{
    internal class RdoHandler
    {
        /// <summary>
        /// The only state of the handler; every server call and every ListHandler created in the
        /// methods goes through this client.
        /// </summary>
        private WebdavClient.WebdavClient _webdavClient;


        public RdoHandler(WebdavClient.WebdavClient webdavClient)
        {
            _webdavClient = webdavClient;
        }

        /// <summary>
        /// Unpacks a zip stream onto the server: .rdo and .rdt entries go to url itself, .ojt, .xjt
        /// and .xpf entries are renamed after rdoName inside the .con folder, and other entries
        /// keep their own file name there. Example: rdoName "Report.rdo" and entry "X.con/Foo.xjt"
        /// end up at conFolderUrl + "/Report.xjt". The caller's stream is closed in every case by
        /// the finally block.
        /// </summary>
        public void Store(string url, string rdoName, Stream stream, bool overwrite)
        {
            string conFolderUrl = null;
            List<string> uploadedList = null;
            ZipInputStream zin = null;
            try
            {
                string rdoNameWithoutExt = Utility.GetFileNameWithoutExtension(rdoName);
                string parentUrl = Utility.GetParentUrl(url);
                string conName = null;
                // On a miss this returns null but still sets conName to the expected folder name,
                // for example "Report.con", which the next lines use to create the folder.
                conFolderUrl = GetConFolderUrl(parentUrl, rdoName, out conName);
                if (conFolderUrl == null)
                {
                    conFolderUrl = parentUrl + "/" + Uri.EscapeDataString(conName);
                    _webdavClient.Mkcol(conFolderUrl);
                }
                else
                {
                    if (!overwrite)
                    {
                        throw new ConnectorException(ErrorCode.RdoAlreadyExists);
                    }
                    ListHandler listHandler = new ListHandler(_webdavClient);
                    // Existing companion files are removed before the upload, so no file from the
                    // previous content stays beside the new ones.
                    Dictionary<string, string> filesInCon = listHandler.ListFiles(conFolderUrl);
                    foreach (string urlFound in filesInCon.Keys)
                    {
                        // RMS only supports two level after D tier,
                        // no sub folders in .con folder, need not delete recursively 
                        _webdavClient.Delete(urlFound);
                    }
                }
                // Created only once the folder is ready; every uploaded URL is added here so the
                // catch block can delete it again.
                uploadedList = new List<string>();
                // Entries are read one after another, and the Put below reads the current entry's
                // bytes straight from zin, so each entry must be uploaded before GetNextEntry is
                // called again.
                zin = new ZipInputStream(stream);
                ZipEntry zipEntry;
                while ((zipEntry = zin.GetNextEntry()) != null)
                {
                    if (!zipEntry.IsDirectory)
                    {
                        string entryName = null;
                        // When extra data is present it is read as the UTF-8 entry name and used
                        // in place of the zip name. GetContentStream writes names this way. Other
                        // archivers keep standard extra fields there, such as a timestamp, which
                        // decode with control characters; such entries keep their zip name.
                        if (zipEntry.ExtraData == null)
                        {
                            entryName = zipEntry.Name;
                        }
                        else
                        {
                            entryName = System.Text.Encoding.UTF8.GetString(zipEntry.ExtraData);
                            if (Array.Exists(entryName.ToCharArray(), Char.IsControl))
                            {
                                entryName = zipEntry.Name;
                            }
                        }
                        string destUrl = null;
                        // Drops any folder part after the last '/' or '\\', so
                        // "Report.con/img.png" becomes "img.png" and everything lands flat in the
                        // .con folder.
                        string justName = Utility.GetFileName(entryName);
                        string ext = Utility.GetFileExtension(justName);
                        if (String.Compare(ext, ".rdo", true, CultureInfo.InvariantCulture) == 0
                            || String.Compare(ext, ".rdt", true, CultureInfo.InvariantCulture) == 0)
                        {
                            // The RDO entry replaces the resource at the caller's URL rather than
                            // going into the .con folder.
                            destUrl = url;
                        }
                        else if (String.Compare(ext, ".ojt", true, CultureInfo.InvariantCulture) == 0
                            || String.Compare(ext, ".xjt", true, CultureInfo.InvariantCulture) == 0
                            || String.Compare(ext, ".xpf", true, CultureInfo.InvariantCulture) == 0)
                        {
                            // renamed the file to match the rdo name
                            destUrl = conFolderUrl + "/" + Uri.EscapeDataString(rdoNameWithoutExt) + ext;
                        }
                        else
                        {
                            // Other companion files keep their original name, escaped for use in
                            // the URL.
                            destUrl = conFolderUrl + "/" + Uri.EscapeDataString(justName);
                        }
                        // zipEntry.Size comes from the entry header and is passed as the upload
                        // length.
                        _webdavClient.Put(destUrl, zin, zipEntry.Size, false);
                        uploadedList.Add(destUrl);
                    }
                }
            }
            catch
            {
                // roll back in case of failure
                if (uploadedList != null)
                {
                    // Each delete is tried on its own and any failure is swallowed, so one failed
                    // delete neither stops the others nor hides the exception that started the
                    // rollback.
                    foreach (string urlUploaded in uploadedList)
                    {
                        try
                        {
                            _webdavClient.Delete(urlUploaded);
                        }
                        catch
                        {
                        }
                    }
                }
                try
                {
                    // The folder is deleted after its files, whether it was created above or
                    // already existed.
                    if (conFolderUrl != null)
                    {
                        _webdavClient.Delete(conFolderUrl);
                    }
                }
                catch
                {
                }
                // Rethrows the original exception once the best-effort cleanup is done.
                throw;
            }
            finally
            {
                // Runs on success and on failure, so both the zip reader and the caller's stream
                // are always closed here.
                try
                {
                    if (zin != null)
                    {
                        zin.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds a zip holding the RDO as its first entry at the root, then each file of the .con
        /// folder under "&lt;conName&gt;/". For example "Report.con/Report.xjt". The zip is written
        /// to a temp file and returned as that file's stream, rewound to the start, which the
        /// caller then owns and must close.
        /// </summary>
        public Stream GetContentStream(string url, string rdoName)
        {
            string conName = null;
            string conUrl = GetConFolderUrl(Utility.GetParentUrl(url), rdoName, out conName);
            if (conUrl == null)
            {
                // Without a .con folder the RDO is reported as not found, even if the resource at
                // url itself exists.
                throw new ConnectorException(ErrorCode.RdoNotFound);
            }
            ListHandler handler = new ListHandler(_webdavClient);
            // Listed before the temp file is created, so a failing listing leaves no temp file
            // behind.
            Dictionary<string, string> filesFound = handler.ListFiles(conUrl);
            string tempZipFile = Utility.GetTempFileName();
            Stream entryStream = null;
            ZipOutputStream zOut = null;
            FileStream fs = null;
            try
            {
                ZipEntry entry;
                int len;
                fs = new FileStream(tempZipFile, FileMode.Create, FileAccess.ReadWrite);
                zOut = new ZipOutputStream(fs);
                // Level 0 stores the entries without compression.
                zOut.SetLevel(0);
                // With Zip64 off, the library writes no Zip64 extensions into the headers.
                zOut.UseZip64 = UseZip64.Off;

                entry = new ZipEntry(rdoName);
                // Repeats the name as UTF-8 bytes in the extra data; Store reads it back from
                // there and prefers it to the zip name.
                entry.ExtraData = System.Text.Encoding.UTF8.GetBytes(rdoName);
                zOut.PutNextEntry(entry);
                entryStream = _webdavClient.Get(url);
                // One 4096-byte buffer is reused for copying the RDO and every companion file.
                byte[] buf = new byte[4096];
                while ((len = entryStream.Read(buf, 0, buf.Length))
                    != 0)
                {
                    zOut.Write(buf, 0, len);
                }
                entryStream.Close();

                foreach (string fileUrl in filesFound.Keys)
                {
                    // Keys of the listing are file URLs and values are plain file names, so the
                    // entry path is built from the folder name found on the server plus the listed
                    // name.
                    string entryName = conName + '/' + filesFound[fileUrl];
                    entry = new ZipEntry(entryName);

                    entry.ExtraData = System.Text.Encoding.UTF8.GetBytes(entryName);
                    // PutNextEntry also closes the previous entry, so only the last entry needs
                    // the explicit CloseEntry after the loop.
                    zOut.PutNextEntry(entry);
                    entryStream = _webdavClient.Get(fileUrl);
                    while ((len = entryStream.Read(buf, 0, buf.Length))
                        != 0)
                    {
                        zOut.Write(buf, 0, len);
                    }
                    entryStream.Close();
                }
                // Cleared so the finally block does not close an already closed stream again.
                entryStream = null;
                
                zOut.CloseEntry();
                // Finish writes the zip central directory but leaves fs open, which lets the
                // stream be rewound and returned.
                zOut.Finish();
                fs.Seek(0, System.IO.SeekOrigin.Begin);
                return fs;
            }
            catch
            {
                try
                {
                    if (zOut != null)
                    {
                        zOut.Close();
                    }
                }
                catch
                {   
                }
                try
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
                catch
                {
                }
                try
                {
                    // GetTempFileName makes a fresh directory for each file, so deleting the
                    // parent directory removes only this call's temp file.
                    Directory.Delete(Path.GetDirectoryName(tempZipFile), true);
                }
                catch
                {
                }
                throw;
            }
            finally
            {
                try
                {
                    // Closes a server response stream still open when an exception broke off a
                    // copy loop.
                    if (entryStream != null)
                    {
                        entryStream.Close();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Removes the .con folder of an RDO by deleting each listed file and then the folder
        /// itself; if no folder matches, nothing happens and no error is raised.
        /// </summary>
        public void DeleteConFolder(string url, string rdoName)
        {
            string conName = null;
            string conUrl = GetConFolderUrl(Utility.GetParentUrl(url), rdoName, out conName);
            if (conUrl == null)
            {
                return;
            }

            ListHandler handler = new ListHandler(_webdavClient);
            Dictionary<string, string> filesFound = handler.ListFiles(conUrl);
            foreach (string fileUrl in filesFound.Keys)
            {
                _webdavClient.Delete(fileUrl);
            }
            _webdavClient.Delete(conUrl);
        }

        /// <summary>
        /// Moves the resource to newName in the same parent and returns its new URL. For an RDO it
        /// also moves the .con folder and renames the print-instruction files. Example:
        /// ".../a/Old.rdo" to "New.rdo" gives ".../a/New.rdo", folder "Old.con" moves to
        /// ".../a/New.con", and "Old.xjt" in it becomes "New.xjt".
        /// </summary>
        public string Rename(string url, string oldName, string newName)
        {
            string parentUrl = Utility.GetParentUrl(url);
            string newUrl = parentUrl + "/" + Uri.EscapeDataString(newName);
            // The resource itself is moved first; a failure here leaves the .con folder untouched.
            _webdavClient.Move(url, newUrl, false);
            if (!Utility.IsRdo(oldName))
            {
                // rename COL folder is not allowed,
                // but current webdav server does allow to move COL,
                // and does not modify the name of .con folder and files in it
                return newUrl;
            }
            string oldConName = null;
            // The folder is looked up under the old name, because only the resource has been moved
            // so far.
            string conUrl = GetConFolderUrl(parentUrl, oldName, out oldConName);
            if (conUrl == null)
            {
                // An RDO without a .con folder needs only the move already done.
                return newUrl;
            }
            string newConName = Uri.EscapeDataString(Utility.GetFileNameWithoutExtension(newName));
            // The extension is taken from the folder name found on the server, so its casing, such
            // as ".CON", is kept.
            string newConUrl = parentUrl + "/" + newConName + Utility.GetFileExtension(oldConName);
            _webdavClient.Move(conUrl, newConUrl, false);
            ListHandler listHandler = new ListHandler(_webdavClient);
            Dictionary<string, string> filesInCon = listHandler.ListFiles(newConUrl);
            foreach (string urlFound in filesInCon.Keys)
            {
                // RMS only supports two level after D tier,
                // so PIs can not be in sub folders
                string name = filesInCon[urlFound];
                string ext = Utility.GetFileExtension(name);
                if (String.Compare(ext, ".ojt", true, CultureInfo.InvariantCulture) == 0
                || String.Compare(ext, ".xjt", true, CultureInfo.InvariantCulture) == 0
                || String.Compare(ext, ".xpf", true, CultureInfo.InvariantCulture) == 0)
                {
                    // Built with the escaped new name without extension, so each print-instruction
                    // file takes the RDO's new name in the moved folder.
                    string pi_newUrl = newConUrl + "/" + newConName + ext;
                    _webdavClient.Move(urlFound, pi_newUrl, false);
                }
                // other files in .con folder are not renamed
            }
            return newUrl;
        }

        /// <summary>
        /// Uploads one print-instruction file into the RDO's .con folder, named after the RDO plus
        /// the extension for the entry's type. Example: "Report.rdo" with type Jpds gives
        /// "Report.xjt". For a type other than Jpds, Jdp or Ojt, the name is left without any
        /// extension.
        /// </summary>
        public void AddPrintInstructions(string url, string rdoName, PrintInstructionsEntry entry, bool overwrite)
        {
            string rdoNameWithoutExt = Utility.GetFileNameWithoutExtension(rdoName);
            string piName = rdoNameWithoutExt;
            if (entry.PrintInstructionsType == PrintInstructionTypes.Jpds)
            {
                piName += ".xjt";
            }
            else if (entry.PrintInstructionsType == PrintInstructionTypes.Jdp)
            {
                piName += ".xpf";
            }
            else if (entry.PrintInstructionsType == PrintInstructionTypes.Ojt)
            {
                piName += ".ojt";
            }
            string conName = null;
            string conUrl = GetConFolderUrl(Utility.GetParentUrl(url), rdoName, out conName);
            if (conUrl == null)
            {
                throw new ConnectorException(ErrorCode.RdoNotFound);
            }
            ListHandler handler = new ListHandler(_webdavClient);
            Dictionary<string, string> filesInCon = handler.ListFiles(conUrl);
            string urlToSet = null;
            // Matching ignores case, so an existing "report.XJT" is overwritten at its existing
            // URL rather than added beside it; without overwrite this raises RdoAlreadyExists.
            foreach (string urlFound in filesInCon.Keys)
            {
                if (String.Compare(filesInCon[urlFound], piName, true, CultureInfo.InvariantCulture) == 0)
                {
                    // file name already exists
                    if (!overwrite)
                    {
                        throw new ConnectorException(ErrorCode.RdoAlreadyExists);
                    }
                    urlToSet = urlFound;
                }
            }
            if (urlToSet == null)
            {
                // A new file gets the computed name, escaped, inside the folder.
                urlToSet = conUrl + "/" + Uri.EscapeDataString(piName);
            }
            {
                Stream stream = entry.PrintInstructionsStream;
                Stream streamToPut = stream;
                // The upload needs the stream's Length, which a stream that cannot seek does not
                // offer, so such a stream is copied to a seekable temp file first;
                // CreateFileStream closes the original.
                if (!stream.CanSeek)
                {
                    // RdsProxy cannot support chunked streaming,
                    // so uploads to a temp file if the stream passed down is not seekable
                    streamToPut = Utility.CreateFileStream(stream);
                }
                _webdavClient.Put(urlToSet, streamToPut, streamToPut.Length, true);
            }
        }

        /// <summary>
        /// Deletes the print-instruction files picked by the flag bits in types, one name for each
        /// set bit. A missing folder or missing files are not an error.
        /// </summary>
        public void DeletePrintInstructions(string url, string rdoName, PrintInstructionTypes types)
        {
            string rdoNameWithoutExt = Utility.GetFileNameWithoutExtension(rdoName);
            List<string> piNames = new List<string>();
            // Flag test: each requested bit adds the matching file name, so several types can be
            // deleted in one call.
            if ((types & PrintInstructionTypes.Jpds) > 0)
            {
                piNames.Add(rdoNameWithoutExt + ".xjt");
            }
            if ((types & PrintInstructionTypes.Jdp) > 0)
            {
                piNames.Add(rdoNameWithoutExt + ".xpf");
            }
            if ((types & PrintInstructionTypes.Ojt) > 0)
            {
                piNames.Add(rdoNameWithoutExt + ".ojt");
            }
            string conName = null;
            string conUrl = GetConFolderUrl(Utility.GetParentUrl(url), rdoName, out conName);
            if (conUrl == null)
            {
                // PIs do not exist
                return;
            }
            ListHandler handler = new ListHandler(_webdavClient);
            Dictionary<string, string> filesInCon = handler.ListFiles(conUrl);
            List<string> urlsToRemove = new List<string>();
            foreach (string urlFound in filesInCon.Keys)
            {
                foreach (string piName in piNames)
                {
                    // Names are compared without regard to case, the same rule
                    // AddPrintInstructions uses when it checks for an existing file.
                    if (String.Compare(filesInCon[urlFound], piName, true, CultureInfo.InvariantCulture) == 0)
                    {
                        urlsToRemove.Add(urlFound);
                    }
                }
            }
            // do delete
            foreach (string pi_url in urlsToRemove)
            {
                _webdavClient.Delete(pi_url);
            }
        }

        /// <summary>
        /// Returns one entry for each requested print-instruction type whose file exists in the
        /// .con folder; with retrieveContent, each entry holds a temp-file copy of the content that
        /// the caller must close. An empty array is returned when the folder does not exist.
        /// </summary>
        public PrintInstructionsEntry[] RetrievePrintInstructions(string url, string rdoName, PrintInstructionTypes types, bool retrieveContent)
        {
            List<PrintInstructionsEntry> entries = new List<PrintInstructionsEntry>();
            string rdoNameWithoutExt = Utility.GetFileNameWithoutExtension(rdoName);
            Dictionary<PrintInstructionTypes, string> piNames = new Dictionary<PrintInstructionTypes, string>();
            if ((types & PrintInstructionTypes.Jpds) > 0)
            {
                piNames[PrintInstructionTypes.Jpds] = rdoNameWithoutExt + ".xjt";
            }
            if ((types & PrintInstructionTypes.Jdp) > 0)
            {
                piNames[PrintInstructionTypes.Jdp] = rdoNameWithoutExt + ".xpf";
            }
            if ((types & PrintInstructionTypes.Ojt) > 0)
            {
                piNames[PrintInstructionTypes.Ojt] = rdoNameWithoutExt + ".ojt";
            }
            string conName = null;
            string conUrl = GetConFolderUrl(Utility.GetParentUrl(url), rdoName, out conName);
            if (conUrl == null)
            {
                return entries.ToArray();
            }
            ListHandler handler = new ListHandler(_webdavClient);
            Dictionary<string, string> filesInCon = handler.ListFiles(conUrl);

            try
            {
                foreach (string urlFound in filesInCon.Keys)
                {
                    string filename = filesInCon[urlFound];
                    PrintInstructionTypes found = PrintInstructionTypes.None;
                    // iterate through the pi types we are interested in
                    foreach (PrintInstructionTypes type in piNames.Keys)
                    {
                        // Compared without regard to case, and the name stored in the entry is the
                        // one listed on the server.
                        if (String.Compare(filename, piNames[type], true, CultureInfo.InvariantCulture) == 0)
                        {
                            PrintInstructionsEntry entry = new PrintInstructionsEntry();
                            entry.PrintInstructionsName = filename;
                            entry.PrintInstructionsType = type;
                            if (retrieveContent)
                            {
                                Stream stream = _webdavClient.Get(urlFound);
                                // RdsProxy cannot support chunked streaming,
                                // so downloads to a temp file if the response stream is not seekable
                                entry.PrintInstructionsStream = Utility.CreateFileStream(stream);
                            }
                            entries.Add(entry);
                            found = type;
                            break;
                        }
                    }
                    if (found != PrintInstructionTypes.None)
                    {
                        // Removing the matched type stops a second listed name that matches the
                        // same file name from yielding a second entry of that type.
                        piNames.Remove(found);
                    }
                }
            }
            catch
            {
                // Closes the temp-file streams of entries built so far before rethrowing, so a
                // failure part way through leaves none of them open.
                if (retrieveContent)
                {
                    foreach (PrintInstructionsEntry pi in entries)
                    {
                        try
                        {
                            pi.PrintInstructionsStream.Close();
                        }
                        catch
                        {
                        }
                    }
                }
                throw;
            }
            return entries.ToArray();
        }

        /// <summary>
        /// Lists the sub-folders of url and looks for "&lt;rdoName without extension&gt;.con"
        /// without regard to case. On a match it returns the listed folder URL without a trailing
        /// slash and sets conName to the listed name. Example: "Report.rdo" matches "report.CON/",
        /// giving ".../report.CON". On a miss it returns null and sets conName to the expected
        /// name, such as "Report.con".
        /// </summary>
        private string GetConFolderUrl(string url, string rdoName, out string conName)
        {
            ListHandler handler = new ListHandler(_webdavClient);
            Dictionary<string, string> foldersFound = handler.ListFolders(url);
            string conFolder = Utility.GetFileNameWithoutExtension(rdoName) + ".con";
            foreach (string fullFolderName in foldersFound.Keys)
            {
                string folderName = foldersFound[fullFolderName];
                if (String.Compare(conFolder, folderName, true, CultureInfo.InvariantCulture) == 0)
                {
                    string conUrl = fullFolderName;
                    if (conUrl.EndsWith("/"))
                    {
                        conUrl = conUrl.Substring(0, conUrl.Length - 1);
                    }
                    conName = folderName;
                    return conUrl;
                }
            }
            conName = conFolder;
            return null;
        }
    }
}
