using System;
using System.IO;
using System.Globalization;
using Obrefen.CalveLor.Rms;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms
{
    using Obrefen.CalveLor.Rms.VpSdkWrapper;

    public class ViUtils
    {
        /// <summary>
        /// Written into a fresh GUID-named folder under the RMS temp directory, so concurrent calls
        /// never share a search-path file.
        /// </summary>
        private const string SetPathFileName = "xgfdos.run";
        private const string TempViContainer = "temp.vpc";
        private const int BufferSize = 65536;

        private ViUtils()
        {
        }


        /// <summary>
        /// Writes the search-path file the VI SDK project is opened with and returns its full path.
        /// The caller owns the returned file's folder and must delete it recursively, because the
        /// SDK unpacks project files beneath it.
        /// </summary>
        private static string CreateSetPathFile(string filename)
        {
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry();

            // we need to analyse the file type as the XGF need to be set into compatibility mode
            // for SHORT0 files to work with IJPF or the PRINT command
            CVpUtils vpUtils = new CVpUtils();
            string jobticket = null;
            // Only the project type is used here; the job ticket passed by reference is discarded.
            ProjectType type = vpUtils.VpProjectTypeFromVPC(ref jobticket, filename);
            // Stays null for VPS projects and unknown types, which selects the VPS search-path
            // layout below.
            string decompatibility = null;
            switch (type)
            {
                case ProjectType.PROJECT_TYPE_INDUSTRIAL_PDF:
                    decompatibility = "%VI_PROJECT_PDLTYPE: PDF";
                    break;

                case ProjectType.PROJECT_TYPE_PPML:
                    decompatibility = "%VI_PROJECT_PDLTYPE: PPML-GA";
                    break;

                case ProjectType.PROJECT_TYPE_PS:
                    decompatibility = "%VI_PROJECT_PDLTYPE: PS";
                    break;

                case ProjectType.PROJECT_TYPE_UNKNOWN:
                default:
                    break;
            }

            string directory = Utils.GetRmsTempDirectory();
            directory = Path.Combine(directory, System.Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, SetPathFileName);

            // The writer is closed only on the normal path; if a write throws, the file handle
            // stays open and the folder delete in the caller can fail.
            StreamWriter stream = File.CreateText(path);

            // convert directory slashes
            directory = directory.Replace("\\", "\\\\");


            if (decompatibility != null)
            {
                // this is a PDF, PPML or PS project
                stream.WriteLine(decompatibility);
                // PDF, PPML and PS projects get a single project path, with the PDL type line
                // written first.
                stream.WriteLine("[(" + directory + "\\\\$$FOLDER.\\\\$$PROJECT.\\\\)");
            }
            else
            {
                // this is a VPS project
                stream.WriteLine("[(" + directory + "\\\\vpcpfd\\\\$$FOLDER.\\\\$$PROJECT.\\\\)");
                // VPS projects also search the vpcpfd subfolder before the plain project folder.
                stream.WriteLine("(" + directory + "\\\\$$FOLDER.\\\\$$PROJECT.\\\\)");
            }

            stream.WriteLine("(" + directory + "\\\\$$FOLDER.\\\\fshared\\\\)");
            // The closing bracket and SETPPATH must stay on the last entry; every path after the
            // opening bracket belongs to one list.
            stream.WriteLine("(" + directory + "\\\\gshared\\\\)] SETPPATH");
            stream.Close();

            if (CommonLogger.IsTracing())
                CommonLogger.TraceExit(string.Format(CultureInfo.CurrentCulture, "VIPP SETPATH File Name: {0}", path));

            return path;
        }

        /// <summary>
        /// Check if the instruction type is XPIF
        /// </summary>
        /// <param name="jobticket">Input Instruction</param>
        /// <returns>True for an XPIF. False otherwise.</returns>
        public static bool IsPrintInstructionTypeXpif(string jobticket)
        {
            // Only the extension is tested, and the comparison ignores case. A null ticket throws
            // NullReferenceException.
            if (jobticket.ToLower().EndsWith(".xpf"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Add the print instruction to a file, typically a VPC archive
        /// </summary>
        /// <param name="filename">Archive Filename</param>
        /// <param name="jobticket">What a JDT presentation for a archvie (jdt, jdf, xpi, ...)</param>
        public static void AddPrintInstruction(string filename, string jobticket)
        {

            //Employ the VI SDK to get information of this file
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry(string.Format(CultureInfo.CurrentCulture, "File Name: {0}, Job Ticket: {1}", filename, jobticket));

            CVpUtils vpUtils = new CVpUtils();
            vpUtils.VpSdkInitialize();

            CVpProject vpp = null;
            string xgf = null;

            try
            {
                //1. Create a set path using file.
                string path = CreateSetPathFile(filename);
                // Kept outside the try's locals so the finally block can remove the SDK working
                // folder even when a later step throws.
                xgf = Path.GetDirectoryName(path);

                //2. Open the project.
                vpp = new CVpProject(path);

                //3. Set the print instruction.
                vpp.OpenArchive(filename);

                //  Make sure that the VPC file has one submission instance.
                int count = vpp.GetSubmissionFileCount();
                // Only the first submission instance (index 0) is updated; extra instances are
                // left untouched.
                if (count < 1)
                {
                    Strings stringManager = new Strings();
                    string strErr = stringManager.GetError(Convert.ToString(ErrorCode.VIPP_SingleSubmissionInstance, CultureInfo.InvariantCulture));
                    throw new ConnectorException(ErrorCode.VIPP_SingleSubmissionInstance, strErr);
                }

                int index = 0;
                string submissionFile = vpp.ItemSubmissionFile(index);
                CVpElement submission = vpp.Find(Path.GetFileName(submissionFile));
                // The ticket's order is set equal to the submission's order, which ties the ticket
                // to this submission.
                int jdfOrder = submission.GetSubmissionOrder();

                //  Get the current job ticket in the given VPC file.
                string itemjt = vpp.ItemJobTicketFile(index);
                // An empty name means the archive has no ticket yet, so a new element is created.
                // Otherwise the existing element is renamed and pointed at the new file.
                if (itemjt.Length == 0)
                {
                    //  We need to add the job ticket to the file.
                    CVpElement jt = new CVpElement();
                    string jobTicketName = Path.GetFileName(jobticket);
                    string newfile = Path.Combine(Path.GetDirectoryName(submissionFile), jobTicketName);
                    // Copies without overwrite, so a file of the same name already beside the
                    // submission makes this throw and the call fails as an unknown error.
                    File.Copy(jobticket, newfile);
                    jt.SetName(jobTicketName);
                    jt.SetPath(newfile);
                    jt.SetScope(ResourceScope.RESOURCE_SCOPE_PROJECT);
                    jt.SetType("jtk");
                    // A newly added ticket always gets ID 1, and the submission is set to the same
                    // ID so the two refer to each other.
                    jt.SetJobTicketID(1);
                    submission.SetJobTicketID(1);
                    jt.SetJobTicketOrder(jdfOrder);

                    if (jobTicketName.ToLower().EndsWith(".xpf"))
                        jt.SetMimeType("application/x-vnd.obrefen.xpif");
                    else if (jobTicketName.ToLower().EndsWith(".xjt"))
                        jt.SetMimeType("application/x-vnd.obrefen.xjt");
                    else if (jobTicketName.ToLower().EndsWith(".jdf"))
                        jt.SetMimeType("application/vnd.cip4-jdf+xml");
                    else
                        jt.SetMimeType("text/plain");

                    vpp.Add(jt);
                }
                else
                {
                    //  The VPC already contains a JT, Update the data in the VPC-based on the new JT.
                    CVpElement elem = vpp.Find(Path.GetFileName(itemjt));
                    string jobTicketName = Path.GetFileName(jobticket);
                    string newfile = Path.Combine(Path.GetDirectoryName(submissionFile), jobTicketName);
                    // Overwrite is allowed here because a ticket with the same name may already be
                    // present.
                    File.Copy(jobticket, newfile, true);
                    elem.SetName(jobTicketName);
                    elem.SetPath(newfile);

                    int jtinsnum = submission.GetJobTicketID();
                    // -1 means the submission has no ticket ID, so both sides fall back to 1;
                    // otherwise the element takes the submission's existing ID.
                    if (jtinsnum != -1)
                        elem.SetJobTicketID(jtinsnum);
                    else
                    {
                        elem.SetJobTicketID(1);
                        submission.SetJobTicketID(1);
                    }

                    elem.SetJobTicketOrder(jdfOrder);

                    if (jobTicketName.ToLower().EndsWith(".xpf"))
                        elem.SetMimeType("application/x-vnd.obrefen.xpif");
                    else if (jobTicketName.ToLower().EndsWith(".xjt"))
                        elem.SetMimeType("application/x-vnd.obrefen.xjt");
                    else if (jobTicketName.ToLower().EndsWith(".jdf"))
                        elem.SetMimeType("application/vnd.cip4-jdf+xml");
                    else
                        elem.SetMimeType("text/plain");
                }

                // Saves the project, then exports it over the original archive path, so the input
                // file itself is replaced.
                vpp.Save();
                vpp.Export(filename);
            }
            catch (ConnectorException)
            {
                // Connector errors pass through unchanged. SDK errors map to ViException, and
                // everything else maps to UnknownError.
                throw;
            }

            catch (CVpException err)
            {
                throw new ConnectorException(ErrorCode.ViException, err.Message, err);
            }
            catch (Exception err)
            {
                throw new ConnectorException(ErrorCode.UnknownError, err.Message, err);
            }
            finally
            {
                if (xgf != null)
                    Directory.Delete(xgf, true);

                // Always balances the VpSdkInitialize call above, whether the method succeeds or
                // fails.
                vpUtils.VpSdkFinished();
            }
        }

        /// <summary>
        /// Copies the stream from its current position into a new GUID folder under the given file
        /// name. The caller deletes the folder.
        /// </summary>
        private static string StreamToFile(Stream inStream, string targetFileName)
        {
            string directory = Utils.GetRmsTempDirectory();
            directory = Path.Combine(directory, System.Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);

            string fileName = Path.Combine(directory, Path.GetFileName(targetFileName));
            FileStream targetStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);

            //Read from the input stream in 64K chunks
            //and save to output stream
            byte[] buffer = new byte[BufferSize];
            int count = 0;

            count = inStream.Read(buffer, 0, BufferSize);
            while (count > 0) {
                targetStream.Write(buffer, 0, count);
                count = inStream.Read(buffer, 0, BufferSize);
            }

            // Rewinds the source afterwards, so the stream must be seekable.
            inStream.Seek(0, SeekOrigin.Begin);
            targetStream.Flush();
            targetStream.Close();

            return fileName;
        }

        /// <summary>
        /// Like StreamToFile, but it returns the copy still open and rewound to the start. The
        /// caller must close it and delete its folder.
        /// </summary>
        private static FileStream CopyStream(Stream inStream)
        {
            //create a temporary directory to copy the VPC file
            string directory = Utils.GetRmsTempDirectory();
            directory = Path.Combine(directory, System.Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);

            //place the copy inside the temporary directory
            string fileName = Path.Combine(directory, TempViContainer);
            FileStream targetStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);

            //read from the input stream in 64K chunks
            //and save to output stream
            byte[] buffer = new byte[BufferSize];
            int count = 0;

            count = inStream.Read(buffer, 0, BufferSize);
            while (count > 0)
            {
                targetStream.Write(buffer, 0, count);
                count = inStream.Read(buffer, 0, BufferSize);
            }

            inStream.Seek(0, SeekOrigin.Begin);
            targetStream.Flush();
            //restore position before returning the stream
            targetStream.Seek(0, SeekOrigin.Begin);

            return targetStream;
        }

        /// <summary>
        /// Add the print instruction to a stream which contains a VDS VPC archive
        /// </summary>
        /// <param name="stream">Stream containing a VDS - VDZ archive</param>
        /// <param name="jobticket">Job ticket to be added. Can be a JDT, JDF, XGF or PDL presentation</param>
        public static FileStream AddPrintInstruction(Stream stream, string jobticket)
        {

            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry(string.Format(CultureInfo.CurrentCulture, "Job Ticket: {0}", jobticket));

            //Employ the VI SDK to get information of this file
            try
            {
                //host the cpied archive in a temporary file to let VI SDK work
                string filename = StreamToFile(stream, TempViContainer);

                // The temp archive is rewritten in place, and the returned stream opens that same
                // file. Its GUID folder is never removed here.
                AddPrintInstruction(filename, jobticket);
                return new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (ConnectorException)
            {
                throw;
            }
            catch (Exception err)
            {
                throw new ConnectorException(ErrorCode.UnknownError, err.Message, err);
            }
            finally
            {
                // TraceEntry is called here on exit.
                if (CommonLogger.IsTracing())
                    CommonLogger.TraceEntry();
            }
        }

        public static FileStream AddPrintInstruction(Stream vpcStream, Stream jtStream, string jobTicketName)
        {
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry();

            string jobTicketPath = null;

            try
            {

                // Both inputs are rewound first, so the whole of each stream is copied, whatever
                // its current position.
                vpcStream.Seek(0, SeekOrigin.Begin);
                string vpcPath = StreamToFile(vpcStream, TempViContainer);

                jtStream.Seek(0, SeekOrigin.Begin);
                // The ticket is stored under the caller's name, so the name's extension picks the
                // MIME type in the file-based overload.
                jobTicketPath = StreamToFile(jtStream, jobTicketName);

                AddPrintInstruction(vpcPath, jobTicketPath);
                return new FileStream(vpcPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (ConnectorException)
            {
                throw;
            }
            catch (Exception err)
            {
                throw new ConnectorException(ErrorCode.UnknownError, err.Message, err);
            }
            finally
            {
                // Only the ticket file is deleted; its GUID folder and the archive copy both
                // remain.
                if (jobTicketPath != null)
                    File.Delete(jobTicketPath);

                if (CommonLogger.IsTracing())
                    CommonLogger.TraceEntry();
            }
        }

        /// <summary>
        /// Extract print instruction from a given VPC file.
        /// </summary>
        /// <param name="filename">Name of the VPC file</param>
        /// <returns>The path of the extracted print instruction.</returns>
        public static string GetPrintInstruction(string filename)
        {

            //Employ the VI SDK to get information of this file
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry(string.Format(CultureInfo.CurrentCulture, "File Name: {0}", filename));

            CVpUtils vpUtils = new CVpUtils();
            vpUtils.VpSdkInitialize();
            CVpProject vpp = null;
            string xgf = null;

            try
            {
                //1. Create a set path using file.
                string path = CreateSetPathFile(filename);
                xgf = Path.GetDirectoryName(path);

                //2. Open the project.
                vpp = new CVpProject(path);

                //3. Open the project.
                vpp.OpenArchive(filename);

                //  Make sure that the VPC file has one submission instance.
                int count = vpp.GetSubmissionFileCount();
                if (count < 1)
                {
                    Strings stringManager = new Strings();
                    string strErr = stringManager.GetError(Convert.ToString(ErrorCode.VIPP_SingleSubmissionInstance, CultureInfo.InvariantCulture));
                    throw new ConnectorException(ErrorCode.VIPP_SingleSubmissionInstance, strErr);
                }

                int index = 0;
                string submissionFile = vpp.ItemSubmissionFile(index);
                CVpElement submission = vpp.Find(Path.GetFileName(submissionFile));
                int jdfOrder = submission.GetSubmissionOrder();

                //  Get the current job ticket in the given VPC file.
                string itemjt = vpp.ItemJobTicketFile(index);
                // An empty string, not null, tells the caller the archive carries no ticket.
                if (itemjt.Length == 0)
                {
                    // There is no print instruction in the VPC.
                    return string.Empty;
                }

                string directory = Utils.GetRmsTempDirectory();
                directory = Path.Combine(directory, System.Guid.NewGuid().ToString());
                Directory.CreateDirectory(directory);

                string newfile = Path.Combine(directory, Path.GetFileName(itemjt));
                // The copy goes to its own GUID folder because the SDK folder is deleted in
                // finally, before the caller reads the file.
                File.Copy(itemjt, newfile);

                return newfile;
            }
            catch (ConnectorException)
            {
                throw;
            }
            catch (CVpException err)
            {
                throw new ConnectorException(ErrorCode.ViException, err.Message, err);
            }
            catch (Exception err)
            {
                throw new ConnectorException(ErrorCode.UnknownError, err.Message, err);
            }
            finally
            {
                // The SDK is shut down before its working folder is deleted here, the reverse of
                // the order used in AddPrintInstruction.
                vpUtils.VpSdkFinished();

                if (xgf != null)
                    Directory.Delete(xgf, true);

                if (CommonLogger.IsTracing())
                    CommonLogger.TraceEntry("");
            }
        }

        /// <summary>
        /// Find the first VPF file by searching through a directory recursivly.
        /// </summary>
        /// <param name="root">Root directory to search in.</param>
        /// <returns>The filename of the vpf file or an empty string if not found</returns>
        private static string FindViProjectFile(string root)
        {
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry(string.Format(CultureInfo.CurrentCulture, "Directory: {0}", root));

            // Only the current directory is searched by this call; recursion into subfolders
            // happens below.
            string[] files = Directory.GetFiles(root, @"*.vpf");
            if (files != null && files.Length > 0)
            {
                if (CommonLogger.IsTracing())
                    CommonLogger.TraceEntry(string.Format(CultureInfo.CurrentCulture, "VPF File Path: {0}", files[0]));

                return files[0];
            }

            string[] dirs = Directory.GetDirectories(root);

            foreach (string i in dirs)
            {
                string found = FindViProjectFile(i);
                // Returns the first hit from a subfolder; later subfolders are not searched.
                if (found.Length > 0)
                    return found;
            }

            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry("Cannot find the VPF file");

            return "";
        }

        /// <summary>
        /// Uncompress a ZIP-Stream
        /// </summary>
        /// <param name="stream">The ZIP-Stream</param>
        /// <param name="outputdirectory">Output directory</param>
        /// <returns> Path to the extracted VPF file.</returns>
        private static string UnzipStream(Stream stream, string outputdirectory)
        {
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry(string.Format(CultureInfo.CurrentCulture, "Output Directory = {0}", outputdirectory));

            // Closing this zip stream in finally also ends the reader over the caller's stream.
            ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(stream);

            try
            {
                DirectoryInfo di = new DirectoryInfo(outputdirectory);
                if (!di.Exists)
                {
                    di.Create();
                }

                string filename = string.Empty;

                byte[] data = new byte[BufferSize];
                ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string name = theEntry.Name;

                    if (CommonLogger.IsLogging())
                        CommonLogger.LogDebug(string.Format(CultureInfo.CurrentCulture, "Zip Entry {0}", name));

                    // Folder structure inside the archive is flattened, so entries with the same
                    // file name overwrite each other and the last one written wins.
                    string destinationFile = System.IO.Path.Combine(outputdirectory, Path.GetFileName(name));
                    if (Path.GetExtension(destinationFile).ToLower().Equals(".vpf"))
                    {
                        // When several .vpf entries exist, the last one is returned; if there are
                        // none, the result is empty.
                        filename = destinationFile;
                    }

                    FileStream streamWriter = null;
                    try
                    {
                        streamWriter = File.Create(destinationFile);

                        int count;
                        while ((count = s.Read(data, 0, data.Length)) > 0)
                        {
                            streamWriter.Write(data, 0, count);
                        }

                    }
                    finally
                    {
                        if (streamWriter != null)
                            streamWriter.Close();
                    }
                }
                // Can return an empty string, which OpenProject then receives as the project file
                // name.
                return filename;
            }
            finally
            {
                s.Close();

                // TraceExit is called even when tracing is off, unlike the other exit paths.
                CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Extract print instruction from a save 
        /// </summary>
        /// <param name="stream">VPC archive as a stream</param>
        /// <returns>Path to diskfile containing the print instruction</returns>
        public static string GetPrintInstruction(Stream stream)
        {
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry();

            CVpUtils vpUtils = new CVpUtils();
            vpUtils.VpSdkInitialize();
            CVpProject vpp = null;
            FileStream fstream = null;
            string xgf = null;

            try
            {
                //VI SDK does not support processing from memory here our sequence
                //1) copy stream to an intermediat file
                //2) process this file

                stream.Seek(0, SeekOrigin.Begin);
                fstream = CopyStream(stream);

                //2. process this temp archive
                string path = CreateSetPathFile(fstream.Name);
                xgf = Path.GetDirectoryName(path);

                // The archive is unpacked into the same folder as the search-path file, so the
                // ticket is looked up there by file name below.
                string viFilename = UnzipStream(fstream, xgf);

                //3. Open the project.
                vpp = new CVpProject(path);
                vpp.OpenProject(viFilename);

                int count = vpp.GetSubmissionFileCount();
                if (count < 1)
                {
                    Strings stringManager = new Strings();
                    string strErr = stringManager.GetError(Convert.ToString(ErrorCode.VIPP_SingleSubmissionInstance, CultureInfo.InvariantCulture));
                    throw new ConnectorException(ErrorCode.VIPP_SingleSubmissionInstance, strErr);
                }

                int index = 0;
                string submissionFile = vpp.ItemSubmissionFile(index);

                CVpElement submission = vpp.Find(Path.GetFileName(submissionFile));

                //  Get the current job ticket in the given VPC file.
                string itemjt = vpp.ItemJobTicketFile(index);
                if (itemjt.Length == 0)
                {
                    // There is no print instruction in the VPC.
                    return string.Empty;
                }

                string directory = Utils.GetRmsTempDirectory();
                directory = Path.Combine(directory, System.Guid.NewGuid().ToString());
                Directory.CreateDirectory(directory);

                string newfile = Path.Combine(directory, Path.GetFileName(itemjt));
                // The ticket is read from the unpack folder by file name, not from the path the
                // SDK reports, because unpacking flattens folders.
                File.Copy(Path.Combine(Path.GetDirectoryName(path), Path.GetFileName(itemjt)), newfile);

                return newfile;
            }
            catch (ConnectorException)
            {
                throw;
            }
            catch (CVpException err)
            {
                throw new ConnectorException(ErrorCode.ViException, err.Message, err);
            }
            catch (Exception err)
            {
                throw new ConnectorException(ErrorCode.UnknownError, err.Message, err);
            }
            finally
            {
                vpUtils.VpSdkFinished();

                if (fstream != null)
                {
                    fstream.Close();
                    // The stream is closed before its folder is deleted, because the open handle
                    // would block the delete.
                    Directory.Delete(Path.GetDirectoryName(fstream.Name), true);
                }

                if (xgf != null)
                    Directory.Delete(xgf, true);

                if (CommonLogger.IsTracing())
                    CommonLogger.TraceExit();
            }
        }

        /// <summary>
        /// Extract a print instruction from a VDS archive in a stream.
        /// </summary>
        /// <param name="stream"> stream containing the VDS script</param>
        /// <returns>Stream containing the print instruction</returns>
        public static NamedStream GetPrintInstructionStream(Stream stream)
        {
            if (CommonLogger.IsTracing())
                CommonLogger.TraceEntry();

            FileStream fileStream = null;
            try
            {
                stream.Seek(0, SeekOrigin.Begin);
                string filename = GetPrintInstruction(stream);
                // A missing ticket gives null rather than an empty stream.
                if (filename == null || filename.Length == 0)
                    return null;

                fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                // Convert.ToInt32 throws OverflowException for files larger than Int32.MaxValue,
                // and that surfaces as an UnknownError.
                Int32 length = Convert.ToInt32(fileStream.Length);
                MemoryStream memoryStream = new MemoryStream(length);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                byte[] data = binaryReader.ReadBytes(length);
                memoryStream.Write(data, 0, length);
                memoryStream.Position = 0;

                // The whole ticket is held in memory, so the temp file can be deleted in finally
                // while the returned stream remains usable.
                NamedStream returnStream = new NamedStream(memoryStream, filename);
                return returnStream;
            }
            catch (ConnectorException)
            {
                throw;
            }
            catch (Exception err)
            {
                throw new ConnectorException(ErrorCode.UnknownError, err.Message, err);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    // Removes the GUID folder made by GetPrintInstruction, which is left behind
                    // for this caller to clean up.
                    Directory.Delete(Path.GetDirectoryName(fileStream.Name), true);
                }

                if (CommonLogger.IsTracing())
                    CommonLogger.TraceExit();
            }
        }
    }
}
