using System;
using System.IO;
using System.Threading;

namespace Obrefen.CalveLor.SharedClientAPI.Utils
{
    public class FileSystemOps
    {
        /// ///////////////////////////////////////////////////////////////////
        /// <summary>
        /// This method provides an easy way to delete files where a delay is needed in deleting
        /// when an exception occurs. This may happen due to network traffic delays where the previous
        /// operation is still not complete when the method is called. So it enters a wait loop and then
        /// tries to delete until the specified number of re-tries is exhausted.
        /// </summary>
        /// <param name="fileToDelete">Full path of the file to be deleted</param>
        /// <param name="maxNumberOfReTries">Max # of times to re-try the delete</param>
        public static void DeleteFile(string fileToDelete, int maxNumberOfReTries)
        {
            // Makes one immediate attempt, then up to maxNumberOfReTries more, each after a 1
            // second sleep. With 3, that is up to 4 attempts over about 3 seconds. Only the last
            // failure is logged. The exception rethrown is the one from the first attempt. With 0,
            // that first exception is rethrown at once. A negative count never reaches zero, so
            // retries go on until a delete succeeds.
            int iRetries;
            try
            {
                File.Delete(fileToDelete);
            }
            catch (Exception)
            {
                iRetries = maxNumberOfReTries;
                while (iRetries != 0)
                {
                    try
                    {
                        Thread.Sleep(1000);
                        File.Delete(fileToDelete);
                        break;
                    }
                    catch (Exception objEx)
                    {
                        iRetries--;
                        if (iRetries == 0)
                        {
                            // SharedClientAPI is a shared class meaning that it will be used by client code
                            // that may be logging or may be logging through the Windows Event Logging every time
                            // a log is issued so for purpose of keeping the pattern just use the Logger.
                            Logger.LogException(objEx);
                        }
                    }
                }

                // rethrow the exception if retries were exhausted and the delete operation was not succesfull
                if (iRetries == 0)
                    throw;
            }
        }

        /// ///////////////////////////////////////////////////////////////////
        /// <summary>
        /// This method provides an easy way to delete files where a delay is needed in deleting
        /// when an exception occurs. This may happen due to network traffic delays where the previous
        /// operation is still not complete when the method is called. So it enters a wait loop and then
        /// tries to delete until the specified number of re-tries is exhausted.
        /// </summary>
        /// <param name="fileToDelete">Full path of the file to be deleted</param>
        public static void DeleteFile(string fileToDelete)
        {
            // Zero retries means a single attempt, and its failure is rethrown.
            DeleteFile(fileToDelete, 0);
        }

        /// ///////////////////////////////////////////////////////////////////
        /// <summary>
        /// This method is used to copy a directory and its sub directories to and
        /// designated loaction.
        /// </summary>
        /// <param name="Src">Source directory</param>
        /// <param name="Dst">Destination directory</param>
        public static void copyDirectory(String Src, String Dst)
        {
            // Uses the 512 byte buffer copy by default.
            copyDirectory(Src, Dst, true);
        }


        /// <summary>
        /// This method is used to copy a directory and its sub directories 
        /// to and designated loaction.
        /// </summary>
        /// <param name="Src">Source directory</param>
        /// <param name="Dst">Destination directory</param>
        /// <param name="useBufferCopy">If TRUE then the customized buffer copy will be used, else the framework will be used to the copy</param>
        public static void copyDirectory(String Src, String Dst, bool useBufferCopy)
        {
            // Dst must be non-empty, because its last character is read. Each recursion level has
            // its own catch, so a failure deep in the tree is logged once per level on its way
            // out.
            try
            {
                // make sure the name of the destination directory ends with the directory seperator char.
                if (Dst[Dst.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                {
                    Dst = Dst + System.IO.Path.DirectorySeparatorChar;
                }

                //if the destination directory does not exist then create the directories.
                if (!Directory.Exists(Dst))
                {
                    Directory.CreateDirectory(Dst);
                }
                // The Normal attribute clears read-only on the destination directory. Each copied
                // file below gets the same treatment. Without that, a later File.Copy with
                // overwrite onto a read-only copy would throw.
                File.SetAttributes(Dst, FileAttributes.Normal);

                // create all the directories in the source directory src in the dst directory
                // create all the files in src directory in the dst directory
                string[] fileList = Directory.GetFileSystemEntries(Src);

                foreach (string file in fileList)
                {
                    //if it is a directory then copy the sub directory first.
                    if (Directory.Exists(file))
                    {
                        // The recursive call uses the two-argument overload, so subdirectories
                        // always use the buffer copy, whatever useBufferCopy says.
                        copyDirectory(file, Dst + System.IO.Path.GetFileName(file));
                    }
                    // else copy the file to the destination.    
                    else
                    {
                        string destFile = Dst + System.IO.Path.GetFileName(file);
                        if (useBufferCopy)
                        {
                            FileBufferCopy.Copy(file, destFile);
                        }
                        else
                        {
                            System.IO.File.Copy(file, destFile, true);
                        }
                        File.SetAttributes(destFile, FileAttributes.Normal);
                    }
                }
            }
            catch (Exception ex)
            {
                // SharedClientAPI is a shared class meaning that it will be used by client code 
                // that may be logging or may be logging through the Windows Event Logging every time
                // a log is issued so for purpose of keeping the pattern just use the Logger.
                Logger.LogException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// This method is used to delete a directory and all its 
        /// sub directories with files.
        /// </summary>
        /// <param name="dir">The directory need to be deleted</param>
        public static void deleteDirectory(string dir)
        {
            // A missing directory is a no-op rather than an error.
            if (!Directory.Exists(dir))
                return;

            string[] fileList = Directory.GetFileSystemEntries(dir);
            // the contents need to be deleted first, then the directory itself.
            foreach (string file in fileList)
            {
                //if it is a directory then delete the sub directory first.
                if (Directory.Exists(file))
                {
                    deleteDirectory(file);
                }
                // else delete the file.    
                else
                {
                    System.IO.File.Delete(file);
                }
            }

            // Directory.Delete here is not recursive, so it only succeeds once the loop above has
            // emptied the directory.
            Directory.Delete(dir);
        }
    }

    /// <summary>
    /// Implements custom buffer copy. This class is a customized
    /// buffer copy functionality which can be used for extreemely large 
    /// files on the network where .NET framework CopyFile API may
    /// slow down the performance. The buffer size is 512 bytes.
    /// </summary>
    public class FileBufferCopy
    {
        /// <summary>
        /// Copies in 512 byte chunks and flushes the destination after every write. For example, a
        /// 1300 byte file is copied as 512, 512 and 276 bytes. The destination is created or
        /// truncated. A zero-byte read ends the loop early. An error in the inner block is logged
        /// there and logged again by the outer catch.
        /// </summary>
        public static void Copy(string sourceFile, string destinationFile)
        {
            FileStream sourceStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
            try
            {
                FileStream destinationStream = new FileStream(destinationFile, FileMode.Create, FileAccess.Write);
                try
                {
                    long size = 0;
                    while (size < sourceStream.Length)
                    {
                        int bufferSize = 512;
                        // Shrinks the last chunk to the bytes remaining, so the read never asks
                        // for more than is left.
                        if (sourceStream.Length - size < 512)
                        {
                            bufferSize = (int)(sourceStream.Length - size); // this bufferSize will be less than 512.
                        }

                        byte[] buffer = new byte[bufferSize];

                        int bytesRead = sourceStream.Read(buffer, 0, bufferSize);
                        if (bytesRead == 0)
                        {
                            break;
                        }
                        destinationStream.Write(buffer, 0, bytesRead);
                        destinationStream.Flush();
                        size = size + bytesRead;
                    }

                    destinationStream.Close();

                    // Make sure the copy is done by comparing the two file sizes			
                    FileInfo soureFile = new FileInfo(sourceFile);
                    FileInfo destFile = new FileInfo(destinationFile);

                    while (soureFile.Length != soureFile.Length)
                    {
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception destEx)
                {
                    destinationStream.Close();
                    // SharedClientAPI is a shared class meaning that it will be used by client code 
                    // that may be logging or may be logging through the Windows Event Logging every time
                    // a log is issued so for purpose of keeping the pattern just use the Logger.
                    Logger.LogException(destEx);
                    throw destEx;
                }
            }
            catch (Exception srcEx)
            {
                sourceStream.Close();
                // SharedClientAPI is a shared class meaning that it will be used by client code 
                // that may be logging or may be logging through the Windows Event Logging every time
                // a log is issued so for purpose of keeping the pattern just use the Logger.
                Logger.LogException(srcEx);
                throw srcEx;
            }
            sourceStream.Close();
        }
    }
}
