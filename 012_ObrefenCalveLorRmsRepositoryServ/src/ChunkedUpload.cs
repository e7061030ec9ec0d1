/*
 * Receives a file from a client in consecutive chunks across separate requests, writing them into
 * a temporary file while the transfer object lives in the ASP.NET session. The constructor creates
 * the file in a fresh GUID-named folder under the Rms temp directory and keeps its stream open;
 * Initialize stores the instance under a new GUID key for GetInstanceById; each UploadChunkedData
 * appends one chunk; RemoveFromSession closes the stream, deletes the file and drops the session
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Web.SessionState;
using System.Web;
using System.IO;
using Obrefen.CalveLor.Rms;

namespace Obrefen.CalveLor.Rms.RepositoryService
{
    /// <summary>
    /// Implements ChunkedUpload class
    /// </summary>
    public sealed class ChunkedUpload
    {
        public long BytesUploaded
        {
            get
            {
                return _bytesUploaded;
            }

            set
            {
                _bytesUploaded = value;
            }
        }

        /// <summary>
        /// Unique identificator of instance
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }
        }

        public string TempFileName
        {
            get
            {
                return _tempFileName;
            }
        }

        public Stream UploadStream
        {
            get
            {
                return _tempStream;
            }
        }

        #region Private attributes

        string _id = string.Empty;
        string _tempFileName = string.Empty;
        long _bytesUploaded = 0;
        Stream _tempStream = null;

        #endregion Private attributes

        /// <summary>
        /// Constructor of ChynkedUpload class
        /// </summary>
        public ChunkedUpload(string fileName)
        {
            // Create unique temporary directory in Rms temp directory

            string tempInstanceDirectory = Path.Combine(Utils.GetRmsTempDirectory(), Guid.NewGuid().ToString());

            DirectoryInfo diTemp = new DirectoryInfo(tempInstanceDirectory);

            if (!diTemp.Exists)
            {
                diTemp.Create();
            }

            // Path.GetFileName keeps only the last path segment, so a client name dir\report.doc
            // becomes report.doc inside the new GUID folder.
            _tempFileName = Path.Combine(tempInstanceDirectory, Path.GetFileName(fileName));
            // File.Create creates or overwrites the file, and the stream stays open until
            // RemoveFromSession.
            _tempStream = File.Create(_tempFileName);
        }

        /// <summary>
        /// Init instance of ChunkedUpload class
        /// </summary>
        public ChunkedUpload Initialize()
        {
            // Requires HttpContext.Current with session state; Id stays empty until this runs.
            HttpSessionState session = HttpContext.Current.Session;

            _id = Guid.NewGuid().ToString();
            session.Add(_id, this);
            return this;
        }

        /// <summary>
        /// Upload part of file to file stream
        /// </summary>
        public void UploadChunkedData(long offset, byte[] content)
        {
            Strings s;
            if (_tempStream == null)
            {
                s = new Strings();
                string errorName = s.GetError(RepositoryServiceErrorCode.RmsMissingTempraryFile.ToString());
                throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsMissingTempraryFile, 
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, errorName, _tempFileName));
            }
            
            // The file length is the only progress marker: after 4096 bytes the next offset must
            // be 4096, and resending the chunk at offset 0 is rejected as a corrupted transfer.
            if (_tempStream.Length != offset)
            {
                s = new Strings();
                string errorName = s.GetError(RepositoryServiceErrorCode.RmsThransferCorrupted.ToString());

                throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsThransferCorrupted,
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, errorName, _tempStream.Length, offset));
            }

            // Writes at the current position, which stays at the end because the stream is only
            // written; a null content throws a NullReferenceException here.
            _tempStream.Write(content, 0, content.Length);
        }

        /// <summary>
        /// Closing the stream before File.Delete releases the handle File.Create opened, which the
        /// delete would otherwise fail on.
        /// </summary>
        public void RemoveFromSession()
        {
             // Release stream
            _tempStream.Close();

            // Delete temporary file
            File.Delete(_tempFileName);
             
            // GetInstanceById throws RmsMissingTransferInstance when the key is absent, so a
            // second call ends in that exception after the close and delete.
            if (ChunkedUpload.GetInstanceById(_id) != null)
            {
                HttpContext.Current.Session.Remove(_id);
            }
        }

        public static ChunkedUpload GetInstanceById(string id)
        {
            object o = HttpContext.Current.Session[id];

            if (null != o)
            {
                // Yields null when the object stored under this key is not a ChunkedUpload.
                return o as ChunkedUpload;
            }
            else
            {
                Strings s = new Strings();
                string errorName = s.GetError(RepositoryServiceErrorCode.RmsMissingTransferInstance.ToString());

                throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsMissingTransferInstance,
                            string.Format(System.Globalization.CultureInfo.CurrentCulture, errorName, id));
            }
        }
    }
}
