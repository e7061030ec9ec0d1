/*
 * Logs a user in by POSTing an XML authorization document to the server's /dsweb/Login path and
 * returns the session cookie from the reply. AuthenticateUser builds and sends the request with
 * the timeout and proxy from the network settings, then splits the Set-Cookie header into single
 * cookies. ParseCookie turns each one into a Cookie from its name, value, Path attribute and the
 * host of the response URI. AuthenticateUser returns the last parsed cookie named AmberUser, or
 * null if there is none, and maps failures to DSException error codes.
 */
using Obrefen.CalveLor.Rms.Net;

using System;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Obrefen.CalveLor.Rms;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.DS
{
    /// <summary>
    /// The DSAuthenticator abstract class supplies methods that authenticate a user 
    /// against the DocuShare repository.
    /// </summary>
    public abstract class DSAuthenticator
    {
        private static Cookie ParseCookie(string data, ref HttpWebResponse webResponse)
        {
            CommonLogger.TraceEntry("Obrefen.CalveLor.Rms.DS.DSAuthenticator", "ParseCookie");
            try
            {
                // Expects "name=value; attribute[; ...]"; only the Path attribute is read, in
                // any position.
                string[] values = data.Split(';');
                if (values == null)
                {
                    throw ExceptionFactory.Instance.CreateDSException(ErrorCode.NoCookieValuesInResponse);
                }
                // A cookie with no attribute part is rejected.
                if (values.Length < 2)
                {
                    throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidCookieInResponse);
                }
                string value1 = values[0];

                int index = value1.IndexOf('=');
                if (index < 0)
                {
                    throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidFormatCookieValue);
                }
                // Seperate to Name and value
                string name = value1.Substring(0, index);
                // IndexOf finds the first '=', so the value may itself contain '=': "a=b=c" gives
                // name "a" and value "b=c".
                string syntheticValue1 = value1.Substring(index + 1);

                // Path stays empty when no Path attribute is present; if several appear, the last
                // one wins.
                string syntheticValue2 = string.Empty;
                for (int i = 1; i < values.Length; i++)
                {
                    value1 = values[i];
                    index = value1.IndexOf('=');
                    // Attributes without '=', such as "HttpOnly" or "Secure", are skipped.
                    if (index < 0)
                    {
                        continue;
                    }
                    // Get the path
                    string key2 = value1.Substring(0, index).Trim();
                    // The key is trimmed but compared case-sensitively, so "path=/" is not read.
                    // Example: "AmberUser=abc; Path=/" yields name "AmberUser", value "abc", path
                    // "/".
                    if (key2 == "Path")
                    {
                        syntheticValue2 = value1.Substring(index + 1);
                    }
                }

                CommonLogger.TraceExit("Obrefen.CalveLor.Rms.DS.DSAuthenticator", "ParseCookie");
                // The cookie domain is the host of the URI that actually answered the request, not
                // the configured server string.
                return new Cookie(name, syntheticValue1, syntheticValue2, webResponse.ResponseUri.Host);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The AuthenticateUser method authenticates a user account against the DocuShare 
        /// server.
        /// </summary>
        /// <param name="credentials"><see cref="DSCredentials"/> object that represents user credentials.</param>
        /// <param name="netSettings">Network settings.</param>
        /// <returns>Authentication cookie if authentication is successful.</returns>
        public static System.Net.Cookie AuthenticateUser(DSCredentials credentials, NetworkSettings netSettings)
        {
            CommonLogger.TraceEntry("Obrefen.CalveLor.Rms.DS.DSAuthenticator", "AuthenticateUser");
            Stream requestStream = null;
            HttpWebRequest loginRequest = null;
            StringBuilder loginData = null;
            HttpWebResponse loginResponse = null;
            string loginUrl = null;
            string cookieData = null;
            byte[] loginDataBytes = null;
            string[] cookieCandidates = null;

            try
            {
                loginUrl = string.Format("{0}/dsweb/Login", credentials.Server);
                // Construct the request
                loginRequest = (HttpWebRequest)WebRequest.Create(loginUrl);

                // Construct the login request data
                loginData = new StringBuilder();
                loginData.Append(@"<?xml version=""1.0"" ?>");
                loginData.Append(@"<authorization>");
                loginData.Append(string.Format(@"<username><![CDATA[{0}]]></username>", credentials.UserName));
                loginData.Append(string.Format(@"<password><![CDATA[{0}]]></password>", credentials.Password));
                // A null domain is replaced by a fixed default domain name.
                loginData.Append(string.Format(@"<domain><![CDATA[{0}]]></domain>",
                    (credentials.Domain == null) ? "DocuShare" : credentials.Domain));
                loginData.Append(@"</authorization>");

                // Encode to UTF8 and send
                loginDataBytes = System.Text.Encoding.UTF8.GetBytes(loginData.ToString());

                // Set request HTTP Headers
                loginRequest.ContentType = "text/xml";
                loginRequest.Accept = "*/*,text/xml";
                // The length is the UTF-8 byte count, not the string length, because non-ASCII
                // characters in the credentials take more than one byte.
                loginRequest.ContentLength = loginDataBytes.Length;
                loginRequest.Method = "POST";
                // The timeout covers both GetRequestStream and GetResponse.
                loginRequest.Timeout = (int)netSettings.IOTimeout; // In millisecs
                loginRequest.UserAgent = "dsaxess/special";
                if ((netSettings.ProxyAddress != null) && (netSettings.ProxyAddress.Length > 0))
                {
                    // The proxy URI is "address:port"; the true argument lets local addresses
                    // bypass the proxy.
                    loginRequest.Proxy = new WebProxy(string.Format("{0}:{1}",
                        netSettings.ProxyAddress, netSettings.ProxyPort), true);
                }
                else
                {
                    // A null proxy means the request goes direct and ignores any system default
                    // proxy.
                    loginRequest.Proxy = null;
                }

                requestStream = loginRequest.GetRequestStream();
                requestStream.Write(loginDataBytes, 0, loginDataBytes.Length);
                requestStream.Flush();
                // Get Response
                loginResponse = (HttpWebResponse)loginRequest.GetResponse();
                // Now parse the Response
                cookieData = loginResponse.Headers["Set-Cookie"];
                // Several Set-Cookie headers are joined by commas; only a comma followed by a
                // "name=" part starts a new cookie. A missing header gives null here, and the
                // resulting exception is wrapped as a DSException.
                cookieCandidates = Regex.Split(cookieData, @"\s*,\s*(?=[^;,]*=)");
                CommonLogger.TraceExit("Obrefen.CalveLor.Rms.DS.DSAuthenticator", "AuthenticateUser");
                if ((cookieCandidates != null) && (cookieCandidates.Length > 0))
                {
                    Cookie candidateCookie = null;
                    // Every candidate is parsed, so a single malformed cookie fails the whole
                    // login even when the wanted cookie is well formed.
                    foreach (string cookieCandidiate in cookieCandidates)
                    {
                        Cookie newCookie = ParseCookie(cookieCandidiate, ref loginResponse);
                        // The name match is exact; if several cookies share it, the last one is
                        // kept, and null is returned when none match.
                        if (newCookie.Name == "AmberUser")
                        {
                            candidateCookie = newCookie;
                        }
                    }
                    return candidateCookie;
                }
                else
                {
                    throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidCookieDataInResponse);
                }
            }
            catch (WebException e)
            {
                // A 401 is recognized only by the text of the exception message; any other web
                // failure, such as a timeout, a name lookup error or another status, is reported
                // as an invalid server path.
                if (e.Message.Contains("401"))
                {
                    throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidDocuShareCredentials);
                }
                else
                {
                    throw ExceptionFactory.Instance.CreateDSException(ErrorCode.InvalidServerPath);
                }
            }
            catch (Exception e)
            {
                // Exceptions raised inside the try block, including those from ParseCookie and the
                // missing-cookie-data error, are wrapped in a new DSException here.
                throw new DSException(e);
            }
            finally
            {
                // The stream and the response are closed on success and on failure alike, which
                // releases the connection.
                if (requestStream != null)
                {
                    requestStream.Close();
                    requestStream = null;
                }
                if (loginResponse != null)
                {
                    loginResponse.Close();
                    loginResponse = null;
                }
                if (loginData != null)
                {
                    loginData = null;
                }
            }
        }
    }
}
