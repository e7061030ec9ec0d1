using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.Net;
using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.SharedClientAPI
{
    /// <summary>
    /// Gets the repository type and RMS server URL from a remote WF system. For a local host, or
    /// when the remote query throws, Type stays 0 (FILESYSTEM) and ServerURL stays "".
    /// </summary>
    public class ConfiguredRepository
    {
        private int iType;
        private string sServerURL = "";
        bool m_bRunningRemotely = false;

        public enum RepositoryAccessMethod
        {
            DocumentLibrary,
            RepositoryManagementSystem,
            None,
            RegistryKeyNotFound
        }

        /// <summary>
        /// Specifies the type of file cabinet used for the job's content.
        /// </summary>
        public enum RepoType
        {
            /// <summary>
            /// The job contents are stored in the local file system.
            /// </summary>
            FILESYSTEM = 0,

            /// <summary>
            /// The job content is begin stored in a Document Library
            /// </summary>
            DL = 1,

            /// <summary>
            /// Use the online repository management to manage the jobs
            /// </summary>
            RMS = 2
        }

        public ConfiguredRepository()
        {
        }

        public ConfiguredRepository(string hostName)
        {
            // The host counts as remote only if it differs, ignoring case, from all of these: the
            // computer name, the DNS name of "LocalHost", this computer's first address, and
            // "localhost". These lookups run outside the try block, so a DNS failure propagates
            // out of the constructor.
            m_bRunningRemotely = (string.Compare(hostName, SystemInformation.ComputerName, true) != 0 
                                    && string.Compare(hostName, Dns.GetHostEntry("LocalHost").HostName, true) != 0 
                                    && string.Compare(hostName, Dns.GetHostEntry(SystemInformation.ComputerName).AddressList[0].ToString(), true) != 0
                                    && string.Compare(hostName.ToLower(), "localhost") != 0);

            if (m_bRunningRemotely)
            {
                try
                {
                    IWFSystem oSys = WFFactory.ObtainWFSystem(hostName);
                    int iReposAccess = oSys.GetRepositoryAccessMethod();

                    // DocumentLibrary maps to DL. RepositoryManagementSystem maps to RMS, together
                    // with its server URL.
                    if (iReposAccess == (int)RepositoryAccessMethod.DocumentLibrary)
                    {
                        this.iType = (int)RepoType.DL;
                    }
                    else if (iReposAccess == (int)RepositoryAccessMethod.RepositoryManagementSystem)
                    {
                        this.iType = (int)RepoType.RMS;
                        this.sServerURL = oSys.GetDefaultRmsServerUrl();
                        // A null URL is turned into "", so ServerURL never returns null.
                        if (this.sServerURL == null)
                        {
                            sServerURL = "";
                        }
                    }
                    else
                    {
                        /// Any other access method means the local file system is used
                        this.iType = (int)RepoType.FILESYSTEM;
                    }
                }
                catch (Exception oEx)
                {
                    // SharedClientAPI is a shared class meaning that it will be used by client code 
                    // that may be logging or may be logging through the Windows Event Logging every time
                    // a log is issued so for purpose of keeping the pattern just use the Logger.
                    Logger.LogException(oEx);
                }
            }
        }
        public int Type
        {
            get { return iType; }
        }
        public string ServerURL
        {
            get { return sServerURL; }
        }
    }
}
