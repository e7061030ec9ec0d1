/*
 * Serves a stream to a client in consecutive chunks across separate requests by keeping the
 * transfer object in the ASP.NET session. A caller builds it around an open stream, calls
 * Initialize to store it under a new GUID key, finds it again with GetInstanceById, pulls data
 * with DownloadChunkedData, and finishes with RemoveFromSession, which closes the stream and drops
 * the session entry. The stream's own position is the only progress state the reads rely on.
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
    /// Implements ChunkedDownload class
    /// </summary>
    public sealed class ChunkedDownload
    {
        /// <summary>
        /// Name of file which is downloaded
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        public long BytesDownloaded
        {
            get
            {
                return _bytesDownloaded;
            }

            set
            {
                _bytesDownloaded = value;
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

        public Stream DownloadStream
        {
            get
            {
                return _stream;
            }
        }

        #region Private attributes
        /// <summary>
        /// Stays empty until Initialize assigns the GUID session key.
        /// </summary>
        string _id = string.Empty;
        long _bytesDownloaded = 0;
        string _name = string.Empty;
        Stream _stream = null;
        #endregion Private attributes

        /// <summary>
        /// Constructor of ChunkedDownload class
        /// </summary>
        public ChunkedDownload(Stream stream, string name)
        {
            _stream = stream;
            _name = name;
        }

        /// <summary>
        /// Init instance of ChunkedDownload class
        /// </summary>
        public ChunkedDownload Initialize()
        {
            // Needs a current HTTP request with session state enabled; returning the instance
            // allows chaining straight after the constructor.
            HttpSessionState session = HttpContext.Current.Session;

            _id = Guid.NewGuid().ToString();
            session.Add(_id, this);
            return this;
        }

        /// <summary>
        /// Downoad part of file from file stream
        /// </summary>
        public byte[] DownloadChunkedData(long offset, int length)
        {
            if (_stream == null)
            {
                Strings s = new Strings();
                string errorName = s.GetError(RepositoryServiceErrorCode.RmsChunkedDownloadException.ToString());
                throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsChunkedDownloadException, errorName);
            }

            // On a seekable stream chunks must be read strictly in order: offset must equal the
            // bytes already read, so asking again for a chunk that was already read is rejected.
            if (_stream.CanSeek && _stream.Position != offset)
            {
                Strings s = new Strings();
                string errorName = s.GetError(RepositoryServiceErrorCode.RmsThransferCorrupted.ToString());

                throw new RepositoryServiceException(RepositoryServiceErrorCode.RmsThransferCorrupted,
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, errorName, _stream.Position, offset));
            }

            // Checked after the position test, so a negative length on a seekable stream at the
            // wrong position is reported as a corrupted transfer instead.
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException("length");
            }

            int bufferLength = length;

            // Clamps the buffer to what is left: with Length 250, Position 200 and length 100,
            // remaining is 50 and bufferLength becomes 50; at the end remaining is 0 and a
            // zero-length buffer is read.
            if (_stream.CanSeek)
            {
                long remaining = _stream.Length - _stream.Position;

                if (remaining < bufferLength)
                {
                    bufferLength = (int)Math.Max(0L, remaining);
                }
            }

            byte[] data = new byte[bufferLength];          
            int dataLength = _stream.Read(data, 0, bufferLength);

            // A short read means a partial or final chunk: zero bytes read yields an empty array,
            // otherwise the buffer is trimmed to the bytes read; a requested length of 0 returns
            // the empty buffer directly.
            if (dataLength != length)
            {
                if (dataLength <= 0)
                {
                    return new byte[0];
                }
                else
                {
                    Array.Resize<byte>(ref data, dataLength);
                    return data;
                }
            }

            return data;
        }

        public void RemoveFromSession()
        {
            // The stream is closed before the session lookup, so it is closed even if the lookup
            // throws.
            _stream.Close();

            // GetInstanceById throws RmsMissingTransferInstance rather than returning null when
            // the key is absent, so a second call after removal ends in that exception.
            if (ChunkedDownload.GetInstanceById(_id) != null)
            {
                HttpContext.Current.Session.Remove(_id);
            }
        }

        public static ChunkedDownload GetInstanceById(string id)
        {
            object o = HttpContext.Current.Session[id];

            if (null != o)
            {
                // Yields null when the object stored under this key is not a ChunkedDownload.
                return o as ChunkedDownload;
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
