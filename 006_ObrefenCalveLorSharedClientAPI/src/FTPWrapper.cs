/*
 * Wraps the Windows wininet.dll FTP functions in an object that holds one Internet session handle
 * and one FTP connection handle. Callers open a session (ftpIOpen, or implicitly through
 * ftpIConnect), connect to a host, then change or create directories, read the first matching
 * entry, and get, put or delete files. They finish with ftpDisconnect, which closes both handles.
 * Before each native call, ftpClearError zeroes the saved Win32 last error. Afterwards,
 * ftpGetError reads that value, stores matching text in strErrorText and reports whether it is
 * nonzero. Failures become exceptions that are printed when bDebug is set, logged through
 * Logger.LogException and rethrown.
 */
using System;

namespace Obrefen.CalveLor.SharedClientAPI
{
    /// <summary>
    /// Methods and property settings to get and put files on FTP server!
    /// </summary>
    public class FTPWrapper
    {

        /// <summary>
        /// Access types for InternetOpen; ftpIOpen passes the literal 1, which matches
        /// OPEN_TYPE_DIRECT.
        /// </summary>
        public const uint OPEN_TYPE_PRECONFIG	= 0;
		public const uint OPEN_TYPE_DIRECT		= 1;
		public const uint OPEN_TYPE_GATEWAY		= 2;
        public const uint OPEN_TYPE_PROXY		= 3;

        /// <summary>
        /// Zero marks no port number; the only InternetConnect call here passes DEFAULT_FTP_PORT
        /// instead.
        /// </summary>
        public const uint INVALID_PORT_NUMBER	= 0;

        /// <summary>
        /// Default service ports; of these only DEFAULT_FTP_PORT is used, by ftpIConnect.
        /// </summary>
        public const uint DEFAULT_FTP_PORT		= 21;
		public const uint DEFAULT_GOPHER_PORT	= 70;
		public const uint DEFAULT_HTTP_PORT		= 80;
		public const uint DEFAULT_HTTPS_PORT	= 443;
		public const uint DEFAULT_SOCKS_PORT	= 1080;

        /// <summary>
        /// Service identifiers for InternetConnect; ftpIConnect always requests SERVICE_FTP.
        /// </summary>
        public const uint SERVICE_FTP			= 1;
		public const uint SERVICE_GOPHER		= 2;
		public const uint SERVICE_HTTP			= 3;

        /// <summary>
        /// Bit values (1, 2, 4, 8) that can be combined in one flags word. ftpIConnected only tests
        /// whether the flags word from InternetGetConnectedState is nonzero, not which of these
        /// bits are set.
        /// </summary>
        public const uint CONNECTION_MODEM		= 1;
        public const uint CONNECTION_LAN		= 2;
		public const uint CONNECTION_PROXY		= 4;
		public const uint CONNECTION_MODEM_BUSY	= 8;

        /// <summary>
        /// Transfer type flags; ftpGetFile and ftpPutFile pass 0 rather than either of these
        /// values.
        /// </summary>
        public const uint FTP_TRANSFER_TYPE_ASCII	= 0x00000001;
		public const uint FTP_TRANSFER_TYPE_BINARY	= 0x00000002;

        /// <summary>
        /// Declarations
        /// </summary>
        private IntPtr hInternetSession = new IntPtr(0);
        /// <summary>
        /// FTP connection handle from InternetConnect, used by every directory and file method.
        /// Zero means not connected, and ftpIConnected throws while it is zero.
        /// </summary>
        private IntPtr hInternetConnection = new IntPtr(0);
        /// <summary>
        /// Last Win32 error code captured by ftpGetError. Callers put it in exception messages, and
        /// it drives the special handling of 127 in ftpIOpen and 2 in ftpDeleteFile.
        /// </summary>
        private uint intErrorValue;
        /// <summary>
        /// Overwritten on every ftpGetError call, including with "Unknown error code: 0" when no
        /// error is pending.
        /// </summary>
        private string strErrorText = "";
        /// <summary>
        /// Starts true and no code here changes it, so caught exception messages are also written
        /// to the console.
        /// </summary>
        private bool bDebug = true;
        /// <summary>
        /// Single buffer reused by every FtpFindFirstFile call, so each lookup overwrites the data
        /// of the previous one.
        /// </summary>
        private FileData myFileData;

        /// <summary>
        /// Win32 API functions!
        /// ====================
        /// </summary>
        /// <param name="uiErrorCode"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern uint SetLastError([System.Runtime.InteropServices.InAttribute()] uint uiErrorCode);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern uint GetLastError();

        /// <summary>
        /// Fetches the server's extended response text; ftpGetError calls it twice for error 12003.
        /// It is declared without SetLastError = true, so calling it does not replace the saved
        /// error value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool InternetGetLastResponseInfo(ref uint ulError, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)] string strBuffer, ref uint ulBufferLength);

        /// <summary>
        /// Opens the WinINet session; ftpIOpen stores the returned handle in hInternetSession.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern IntPtr InternetOpen(string strAppName, uint ulAccessType, string strProxy, string strProxyBypass, uint ulFlags);

        /// <summary>
        /// Opens a connection to a host inside a session; the returned handle becomes
        /// hInternetConnection.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern IntPtr InternetConnect(IntPtr ulSession, string strServer, uint ulPort, string strUser, string strPassword, uint ulService, uint ulFlags, uint ulContext);

        /// <summary>
        /// Reports the machine's connection state through a flags word; it takes no session or
        /// connection handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool InternetGetConnectedState(ref uint ulFlags, uint ulReserved);

        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool FtpSetCurrentDirectory(IntPtr ulSession, string strPath);

        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool FtpCreateDirectory(System.IntPtr ulSession, string strPath);

        /// <summary>
        /// Fills dirData with the first entry matching strPath and returns a search handle.
        /// ftpFirstFile and ftpFirstFileData close that handle straight away.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern System.IntPtr FtpFindFirstFile(System.IntPtr ulSession, string strPath, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] FileData dirData, uint ulFlags, uint ulContext);

        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool FtpGetFile(System.IntPtr ulSession, string strRemoteFile, string strLocalFile, bool bolFailIfExist, uint ulFlags, uint ulInetFals, uint ulContext);

        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool FtpPutFile(System.IntPtr ulSession, string strLocalFile, string strRemoteFile, uint ulFlags, uint ulContext);

        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool FtpDeleteFile(System.IntPtr ulSession, string strFileName);

        /// <summary>
        /// Closes any WinINet handle: the search handles, the connection and the session all pass
        /// through here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern bool InternetCloseHandle(IntPtr ulSession);


        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        public FTPWrapper()
        {
            // The FileData buffer must exist before FtpFindFirstFile is called, because the native
            // call writes into it.
            myFileData = new FileData();
        }

        /// <summary>
        /// Creates the session handle that every connection needs. It must run before
        /// InternetConnect, and ftpIConnect calls it when no session is open yet.
        /// </summary>
        public void ftpIOpen()
        {
            try
            {
                ftpClearError();
                // Uses the application name FTPTest and access type 1, with no proxy, no bypass
                // list and no flags.
                hInternetSession = InternetOpen("FTPTest", 1, null, null, 0);

                // Only the saved last error is checked here, not the returned handle, so a failure
                // counts only if it set a nonzero code.
                if (ftpGetError())
                {
                    if (intErrorValue == 127)           // 'last error' is always this value after call!
                        return;

                    throw new Exception("ftpIOpen failed, error value: " + intErrorValue + " - " + strErrorText);
                }         
            }
            catch (Exception Ex)
            {
                // Console output depends on bDebug, but logging and rethrowing happen either way;
                // every public method ends with this same print, log and rethrow pattern.
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }    
        }

        /// <summary>
        /// Returns whether the machine reports a network connection, provided a connection handle
        /// is already held.
        /// </summary>
        public bool ftpIConnected()
        {
            bool fRetResult =false;

            try
            {
                // Without a connection handle this throws instead of returning false. A file
                // method called before ftpIConnect therefore fails with this message, not with its
                // own "Please connect" message.
                if (hInternetConnection != IntPtr.Zero && hInternetConnection != new IntPtr(0))
                {
                    uint uiFlags = 0;
                    ftpClearError();
                    bool fRetCode = InternetGetConnectedState(ref uiFlags, 0);
                    // The result depends only on the machine's reported flags: any nonzero word,
                    // for example 2 for LAN, gives true. The FTP handle itself is not probed.
                    if (uiFlags > 0)
                        fRetResult = true;
                    // A failed call with no saved error code returns the flag-based result instead
                    // of throwing.
                    if (!fRetCode && ftpGetError())  //i still dont know if you want it to die or not...
                    {
                        throw new Exception("ftpIConnected failed, error value: " + intErrorValue + " - " + strErrorText);
                    }
                }
                else
                {
                    throw new Exception("ftpIConnected failed; need to establish an Internet session first.");
                }
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }
            return fRetResult;
        }

        public void ftpIConnect()
        {
            try
            {
                // Connects with a fixed host name and anonymous login by delegating to the
                // three-argument overload.
                string strRemoteEntName = "ftp.server.example";
                string strUserID = "anonymous";
                string strPassword = "user@mail.example";

                ftpIConnect( strRemoteEntName, strUserID, strPassword);
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            } 

        }

        /// <summary>
        /// Connects to strHostURL with the given credentials and stores the handle that all later
        /// directory and file calls use.
        /// </summary>
        public void ftpIConnect(string strHostURL, string strUser, string strPW)
        {
            // Reuses an open session; only a zero session handle triggers ftpIOpen here.
            if (hInternetSession == IntPtr.Zero)
                ftpIOpen();                                 //so you dont gotta

            try
            {
                ftpClearError();
                // Connects on port 21 for the FTP service, with flags and context both 0.
                hInternetConnection = InternetConnect(hInternetSession, strHostURL, DEFAULT_FTP_PORT, strUser, strPW, SERVICE_FTP, 0, 0);

                if (ftpGetError())
                {
                    throw new Exception("ftpIConnect failed, error value: " + intErrorValue + " - " + strErrorText);
                }

                // Catches a zero handle that came with no saved error code, which the check above
                // would let through.
                if (hInternetConnection == IntPtr.Zero)
                {
                    throw new Exception("Failed to get a handle in ftpIConnect - no error code given.");

                }
            }
            catch (Exception Ex)
            {
               if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }            
            
        }


        /// <summary>
        /// This method is used to change the current directory at the 
        /// server!
        /// </summary>
        /// <param name="strDir"></param>
        public void ftpChangeDir(string strDir)        
        {
            try
            {
                // Shared precondition of the directory and file methods: ftpIConnected must return
                // true, and it throws if there is no connection handle.
                if (!ftpIConnected())
                {
                    throw new Exception("Please connect to FTP host first!");
                }

                ftpClearError();
                // Throws only when the call returns false and a nonzero error was saved.
                if (!FtpSetCurrentDirectory(hInternetConnection, strDir) && ftpGetError())  //i still dont know if you want it to die or not...
                {
                    throw new Exception("ftpChangeDir failed, error value: " + intErrorValue + " - " + strErrorText);
                }
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }            
        }
        /// <summary>
        /// This method is used to create a new directory at the 
        /// server!
        /// </summary>
        /// <param name="strDir"></param>
        public void ftpCreateDir(string strDir)
        {
            try
            {
                if (!ftpIConnected())
                {
                    throw new Exception("Please connect to FTP host first!");
                }

                ftpClearError();
                // A failed create records the code and text in intErrorValue and strErrorText, but
                // raises no exception, and the method returns normally.
                if (!FtpCreateDirectory(hInternetConnection, strDir))
                   ftpGetError();  
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }            

        }
        /// <summary>
        /// This method returns all the file attributes!
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public FileData ftpFirstFileData(string strPath)
        {
            try
            {
                if (!ftpIConnected())
                {
                    throw new Exception("Please connect to FTP host first!");
                }

                ftpClearError();
                // Passes the shared myFileData so the native call fills it with the first matching
                // entry's attributes.
                System.IntPtr rtData = FtpFindFirstFile(hInternetConnection, strPath, myFileData, 0, 0);

                // Any nonzero saved error throws, so a code such as 18, "There are no more
                // files.", also ends in an exception.
                if (ftpGetError())
                {
                    throw new Exception("ftpFirstFile failed, error value: " + intErrorValue + " - " + strErrorText);
                }
                string strTemp = myFileData.fileName;
                // Only the search handle is closed; the entry data already sits in myFileData.
                if (rtData != IntPtr.Zero)
                    InternetCloseHandle(rtData);
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }

            // Returns the shared instance, so a later ftpFirstFile or ftpFirstFileData call
            // overwrites what this caller holds.
            return myFileData;
        }
        /// <summary>
        /// This method returns the FIRST file!
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public string ftpFirstFile(string strPath)
        {
            // The empty initial value is never returned, because any failure rethrows; a normal
            // return carries myFileData.fileName.
            string strRet = "";

            try
            {
                if (!ftpIConnected())
                {
                    throw new Exception("Please connect to FTP host first!");
                }

                ftpClearError();
                System.IntPtr rtData = FtpFindFirstFile(hInternetConnection, strPath, myFileData, 0, 0);

                if (ftpGetError())
                {
                    throw new Exception("ftpFirstFile failed, error value: " + intErrorValue + " - " + strErrorText);
                }
                // Reads the name before the search handle is closed; this also updates the object
                // that ftpFirstFileData hands out.
                strRet = myFileData.fileName;
                if (rtData != IntPtr.Zero)
                    InternetCloseHandle(rtData);
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }

            return strRet;
        }
        /// <summary>
        /// This method is used to get a file FROM the server!
        /// </summary>
        /// <param name="strRemoteFile"></param>
        /// <param name="strLocalFile"></param>
        public void ftpGetFile(string strRemoteFile, string strLocalFile)
        {
            try
            {
                if (!ftpIConnected())
                {
                    throw new Exception("Please connect to FTP host first!");
                }

                ftpClearError();
                // Passes false for fail-if-exists, so an existing local file is replaced, and 0
                // for both flag arguments and the context.
                if (!FtpGetFile(hInternetConnection, strRemoteFile, strLocalFile, false, 0, 0, 0) && ftpGetError())  //i still dont know if you want it to die or not...
                {
                    throw new Exception("FtpGetFile failed, error value: " + intErrorValue + " - " + strErrorText);
                }
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            } 
        }
        /// <summary>
        ///This method is used to put a file ON the server!
        /// </summary>
        /// <param name="strLocalFile"></param>
        /// <param name="strRemoteFile"></param>
        public void ftpPutFile(string strLocalFile, string strRemoteFile)
        {
            try
            {
                if (!ftpIConnected())
                {
                    throw new Exception("Please connect to FTP host first.");
                }

                ftpClearError();
                // Uploads strLocalFile to strRemoteFile with flags and context both 0; it throws
                // only when the call fails and a nonzero error was saved.
                if (!FtpPutFile(hInternetConnection, strLocalFile, strRemoteFile, 0, 0) && ftpGetError())  //i still dont know if you want it to die or not...
                {
                    throw new Exception("FtpPutFile failed, error value: " + intErrorValue + " - " + strErrorText);
                }
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            } 
        }
        /// <summary>
        ///This method is used to delete a file ON the server!
        /// </summary>
        /// <param name="strFileName"></param>
        public void ftpDeleteFile(string strFileName)
        {
            try
            {
                if (!ftpIConnected())
                {
                    throw new Exception("Please connect to FTP host first.");
                }

                ftpClearError();
                if (!FtpDeleteFile(hInternetConnection, strFileName) && ftpGetError())	//i still dont know if you want it to die or not...
                {
                    if (intErrorValue == 2)				//wierd! sometime we get this error, but delete works...
                    {
                        // Error 2 is accepted as success: nothing is thrown, and the console note
                        // appears only when bDebug is set.
                        if (bDebug)
                        {
                            System.String strMsg = "ftpDeleteFile succeeded, but returned an error code 2 - ignored!";
                            Console.WriteLine(strMsg);
                        }
                    }
                    else
                    {
                        throw new Exception("ftpDeleteFile failed, error value: " + intErrorValue + " - " + strErrorText);
                    }        
                }                   
            }
            catch (Exception Ex)
            {
                if (bDebug)
                {
                    Console.WriteLine(Ex.Message);
                }
				Logger.LogException(Ex);
                throw Ex;
            }             
        }

        /// <summary>
        /// Closes the connection handle and then the session handle, and marks the object as
        /// disconnected.
        /// </summary>
        public void ftpDisconnect()
        {
            // With no session open, nothing is closed and both fields are simply zeroed below.
            if (hInternetSession != IntPtr.Zero)
            {
                try
                {
                    //have to close both of them...
                    if (hInternetConnection != IntPtr.Zero)
                    {
                        // The connection is closed before the session it was opened in.
                        ftpClearError();
                        if (!InternetCloseHandle(hInternetConnection) && ftpGetError())  //i still dont know if you want it to die or not...
                        {
                            throw new Exception("ftpDisconnect failed, error value: " + intErrorValue + " - " + strErrorText);
                        } 
                    }

                    ftpClearError();
                    if (!InternetCloseHandle(hInternetSession) && ftpGetError())	//i still dont know if you want it to die or not...
                    {
                        throw new Exception("ftpDisconnect failed, error value: " + intErrorValue + " - " + strErrorText);
                    } 
                }
                catch (Exception Ex)
                {
                    if (bDebug)
                    {
                        Console.WriteLine(Ex.Message);
                    }
					Logger.LogException(Ex);
                    throw Ex;
                }             
            }

            // Both handles are zeroed only after the closes succeed or when no session was open; a
            // thrown close leaves the old values in place.
            hInternetConnection = IntPtr.Zero;
            hInternetSession = IntPtr.Zero;
        }
        /// <summary>
        /// We clear the error value!
        /// </summary>
        public void ftpClearError()
        {
            // Goes through the import declared with SetLastError = true, so the marshaller's saved
            // value also becomes 0. A later ftpGetError then reports no error unless the next
            // native call sets one.
            SetLastError(0);
        }
        /// <summary>
        /// This method returns an error if there is any!
        /// </summary>
        /// <returns></returns>
        public bool ftpGetError()
        {
            // GetLastWin32Error returns the value saved after the most recent import marked
            // SetLastError = true; that is why each native call is preceded by ftpClearError.
            intErrorValue = (uint)System.Runtime.InteropServices.Marshal.GetLastWin32Error();

            // Maps the code to fixed text. For example, 12014 sets the password message and the
            // method returns true; 0 falls to default, giving "Unknown error code: 0", and returns
            // false.
            switch (intErrorValue)
            {
                case 2:
                    strErrorText = "The system cannot find the file specified.";
                    break;

                case 18:
                    strErrorText = "There are no more files.";
                    break;

                case 123:
                    strErrorText = "The filename, directory name, or volume label syntax is incorrect.";
                    break;

                case 127:
                    strErrorText = "The specified procedure could not be found.";
                    break;

                case 12001:
                    strErrorText = "No more handles could be generated at this time.";
                    break;

                case 12002:
                    strErrorText = "The request has timed out.";
                    break;

                case 12003:
                    try
                    {
                        string strErrorMsg="";

                        uint uiMsgSize=0;

                        // The first call uses a zero length to learn the size of the server's
                        // response text. intErrorValue is passed by reference, so the function may
                        // replace it with the code it reports.
                        bool bLastResp = InternetGetLastResponseInfo(ref intErrorValue, strErrorMsg, ref uiMsgSize);

                        if (uiMsgSize > 0)
                        {
                            // Pads the buffer with uiMsgSize spaces before asking again; if the
                            // first call reports 40, the buffer becomes 40 spaces.
                            strErrorMsg=(strErrorMsg+new string(' ',(int)(uiMsgSize)));

                            bLastResp = InternetGetLastResponseInfo(ref intErrorValue, strErrorMsg, ref uiMsgSize);

                            // The length after the second call decides the message: nonzero
                            // prefixes the buffer text, zero gives the fallback wording.
                            if (uiMsgSize > 0)
                                strErrorText = "The server has returned an extended error: " + strErrorMsg;
                            else
                                strErrorText = "The server has returned an extended error, but the text can not be recovered at all?!?.";
                        }
                        else
                            strErrorText = "The server has returned an extended error, but the text can not be recovered!?.";

                    }
                    catch (Exception Ex)
                    {
                        // Failures while reading the response text are printed and logged but not
                        // rethrown, so ftpGetError still returns its result.
                        if (bDebug)
                        {
                            Console.WriteLine(Ex.Message);
                        }
						Logger.LogException(Ex);
                    }
                    break;

                case 12004:
                    strErrorText = "An internal error has occurred.";
                    break;

                case 12005:
                    strErrorText = "The URL is invalid.";
                    break;

                case 12006:
                    strErrorText = "The URL scheme could not be recognized, or is not supported.";
                    break;

                case 12007:
                    strErrorText = "The server name could not be resolved.";
                    break;

                case 12008:
                    strErrorText = "The requested protocol could not be located.";
                    break;

                case 12009:
                    strErrorText = "A request to InternetQueryOption or InternetSetOption specified an invalid option value.";
                    break;

                case 12010:
                    strErrorText = "The length of an option supplied to InternetQueryOption or InternetSetOption is incorrect for the type of option specified.";
                    break;

                case 12011:
                    strErrorText = "The requested option cannot be set, only queried.";
                    break;

                case 12012:
                    strErrorText = "The Win32 Internet function support is being shut down or unloaded.";
                    break;

                case 12013:
                    strErrorText = "The request to connect and log on to an FTP server could not be completed because the supplied user name is incorrect.";
                    break;

                case 12014:
                    strErrorText = "The request to connect and log on to an FTP server could not be completed because the supplied password is incorrect.";
                    break;

                case 12015:
                    strErrorText = "The request to connect and log on to an FTP server failed.";
                    break;

                case 12016:
                    strErrorText = "The requested operation is invalid.";
                    break;

                case 12017:
                    strErrorText = "The operation was canceled, usually because the handle on which the request was operating was closed before the operation completed.";
                    break;

                case 12018:
                    strErrorText = "The type of handle supplied is incorrect for this operation.";
                    break;

                case 12019:
                    strErrorText = "The requested operation cannot be carried out because the handle supplied is not in the correct state.";
                    break;

                case 12020:
                    strErrorText = "The request cannot be made via a proxy.";
                    break;

                case 12021:
                    strErrorText = "A required registry value could not be located.";
                    break;

                case 12022:
                    strErrorText = "A required registry value was located but is an incorrect type or has an invalid value.";
                    break;

                case 12023:
                    strErrorText = "Direct network access cannot be made at this time.";
                    break;

                case 12024:
                    strErrorText = "An asynchronous request could not be made because a zero context value was supplied.";
                    break;

                case 12025:
                    strErrorText = "An asynchronous request could not be made because a callback function has not been set.";
                    break;

                case 12026:
                    strErrorText = "The required operation could not be completed because one or more requests are pending.";
                    break;

                case 12027:
                    strErrorText = "The format of the request is invalid.";
                    break;

                case 12028:
                    strErrorText = "The requested item could not be located.";
                    break;

                case 12029:
                    strErrorText = "The attempt to connect to the server failed.";
                    break;

                case 12030:
                    strErrorText = "The connection with the server has been terminated.";
                    break;

                case 12031:
                    strErrorText = "The connection with the server has been reset.";
                    break;

                case 12032:
                    strErrorText = "The Win32 Internet function needs to redo the request.";
                    break;

                case 12033:
                    strErrorText = "The request to the proxy was invalid.";
                    break;

                case 12034:
                    strErrorText = "A user interface or other blocking operation has been requested.";
                    break;

                case 12036:
                    strErrorText = "The request failed because the handle already exists.";
                    break;

                case 12037:
                    strErrorText = "SSL certificate date that was received from the server is bad. The certificate is expired.";
                    break;

                case 12038:
                    strErrorText = "SSL certificate common name (host name field) is incorrect. eg if you entered www.server.com and the common name on the certificate says www.different.com.";
                    break;

                case 12039:
                    strErrorText = "The application is moving from a non-SSL to an SSL connection because of a redirect.";
                    break;

                case 12040:
                    strErrorText = "The application is moving from an SSL to an non-SSL connection because of a redirect.";
                    break;

                case 12041:
                    strErrorText = "The content is not entirely secure. Some of the content being viewed may have come from unsecured servers.";
                    break;

                case 12042:
                    strErrorText = "The application is posting and attempting to change multiple lines of text on a server that is not secure.";
                    break;

                case 12043:
                    strErrorText = "The application is posting data to a sever that is not secure.";
                    break;

                case 12044:
                    strErrorText = "The server is requesting client authentication.";
                    break;

                case 12045:
                    strErrorText = "The function is unfamiliar with the Certificate Authority that generated the server's certificate.";
                    break;

                case 12046:
                    strErrorText = "Client authorization is not set up on this computer.";
                    break;

                case 12047:
                    strErrorText = "The application could not start an asynchronous thread.";
                    break;

                case 12048:
                    strErrorText = "The function could not handle the redirection, because the scheme changed (HTTP to FTP).";
                    break;

                case 12049:
                    strErrorText = "Another thread has a password dialog in progress.";
                    break;

                case 12053:
                    strErrorText = "The request requires a CD-ROM to be inserted in the CD-ROM drive to locate the resource requested.";
                    break;

                // Cases match by value, so the order of codes in this switch does not affect the
                // result.
                case 12111:
                    strErrorText = "The FTP operation was not completed because the session was aborted.";
                    break;

                case 12110:
                    strErrorText = "The requested operation cannot be made on the FTP session handle because an operation is already in progress.";
                    break;

                case 12137:
                    strErrorText = "The requested attribute could not be located.";
                    break;

                case 12132:
                    strErrorText = "An error was detected while receiving data from the Gopher server.";
                    break;

                case 12133:
                    strErrorText = "The end of the data has been reached.";
                    break;

                case 12135:
                    strErrorText = "The type of the locator is not correct for this operation.";
                    break;

                case 12134:
                    strErrorText = "The supplied locator is not valid.";
                    break;

                case 12131:
                    strErrorText = "The request must be made for a file locator.";
                    break;

                case 12136:
                    strErrorText = "The requested operation can only be made against a Gopher+ server, or with a locator that specifies a Gopher+ operation.";
                    break;

                case 12130:
                    strErrorText = "An error was detected while parsing data returned from the Gopher server.";
                    break;

                case 12138:
                    strErrorText = "The locator type is unknown.";
                    break;

                case 12151:
                    strErrorText = "The server did not return any headers.";
                    break;

                case 12155:
                    strErrorText = "The header could not be added because it already exists.";
                    break;

                case 12150:
                    strErrorText = "The requested header could not be located.";
                    break;

                case 12153:
                    strErrorText = "The supplied header is invalid.";
                    break;

                case 12154:
                    strErrorText = "The request made to HttpQueryInfo is invalid.";
                    break;

                case 12156:
                    strErrorText = "The redirection failed because either the scheme changed (HTTP to FTP) or all attempts made to redirect failed.";
                    break;

                case 12168:
                    strErrorText = "The redirection requires user confirmation.";
                    break;

                case 12152:
                    strErrorText = "The server response could not be parsed.";
                    break;

                case 12166:
                    strErrorText = "There was an error in the automatic proxy configuration script.";
                    break;

                case 12163:
                    strErrorText = "The Internet connection has been lost.";
                    break;

                case 12171:
                    strErrorText = "The function failed due to a security check.";
                    break;

                case 12165:
                    strErrorText = "The designated proxy server cannot be reached.";
                    break;

                case 12170:
                    strErrorText = "SSL certificate was revoked.";
                    break;

                case 12169:
                    strErrorText = "SSL certificate is invalid.";
                    break;

                case 12157:
                    strErrorText = "The application experienced an internal error loading the SSL libraries.";
                    break;

                case 12164:
                    strErrorText = "The Web site or server indicated is unreachable.";
                    break;

                case 12159:
                    strErrorText = "The required protocol stack is not loaded and the application cannot start WinSock.";
                    break;

                case 12158:
                    strErrorText = "The function was unable to cache the file.";
                    break;

                case 12167:
                    strErrorText = "The automatic proxy configuration script could not be downloaded. The INTERNET_FLAG_MUST_CACHE_REQUEST flag was set.";
                    break;

                // Any code not listed, and 0 when no error is pending, lands here.
                default:
                    strErrorText = "Unknown error code: " + intErrorValue;
                    break;
            }


            // intErrorValue is unsigned, so this is a plain nonzero test; strErrorText is set in
            // both branches.
            if (intErrorValue > 0)
                return true;
            else
                return false;
        }
    }
}
