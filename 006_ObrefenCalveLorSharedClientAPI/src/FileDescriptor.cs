using System;

namespace Obrefen.CalveLor.SharedClientAPI
{
    /// <summary>
    /// Pairs the name shown to users with the path used to reach the file. For FileSystem the two
    /// are the same. For Cabinet, FilePath is a separate hidden file system path.
    /// </summary>
    public class FileDescriptor
    {
        /// <summary>
        /// File location. Cabinet is when you're using Document Library
        /// </summary>
        public enum FileLocation
        {
            Cabinet = 0,
            FileSystem =1
        }

        private string m_displayName;
        private string m_filePath;
        private FileLocation m_location;

        public string FileExt
        {
            get
            {
                // The extension is taken from DisplayName, not FilePath. It is the text after the
                // last dot. For example, "a\b.pdf" gives "pdf", and a name with no dot gives "".
                int iPos = m_displayName.LastIndexOf(".");
                if (iPos != -1)
                {
                    return m_displayName.Substring(iPos + 1);
                }
                return "";
            }
        }
        public FileLocation Location
        {
            get { return m_location; }
        }
        public string DisplayName
        {
            get { return m_displayName; }
        }
        public string FilePath
        {
            get { return m_filePath; }
        }

        /// <summary>
        /// Get only the FileName with no path attached to it
        /// </summary>
        public string FileName
        {
            get 
            { 
                // Backslash takes priority. The last '/' is used only when there is no backslash.
                // With neither separator, LastIndexOf returns -1 and the whole name comes back.
                // For example, "C:\jobs\a.pdf" gives "a.pdf".
                if (m_displayName.LastIndexOf("\\") != -1)
                { 
                    return m_displayName.Substring(m_displayName.LastIndexOf("\\")+1);
                }
                else
                {
                    return m_displayName.Substring(m_displayName.LastIndexOf("/") + 1);
                }
            }
        }

        /// <summary>
        /// Creates a FileDescriptor used to access a file in FileSystem
        /// </summary>
        /// <param name="sPath">FileSystem Path</param>
        public FileDescriptor(string sPath)
        {
            m_location = FileLocation.FileSystem;
            m_displayName = sPath;
            m_filePath = sPath;
        }

        /// <summary>
        /// Creates a FileDescriptor used to access a file in Cabinet
        /// </summary>
        /// <param name="sPath">Cabinet Path</param>
        /// <param name="sHiddedPath">FileSystem Hidden Path</param>
        public FileDescriptor(string sPath, string sHiddedPath)
        {
            m_location = FileLocation.Cabinet;
            m_displayName = sPath;
            m_filePath = sHiddedPath;
        }
    }
}
