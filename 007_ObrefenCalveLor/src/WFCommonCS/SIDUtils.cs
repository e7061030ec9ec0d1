/*
 * Maps a Windows logon name to its security identifier through the WinNT directory provider,
 * writes the binary SID as S-... text, and uses that text to find the profile folder name under
 * the ProfileList registry key. getSidUser runs both lookups in turn; failures fall back to an
 * empty SID or the original logon name.
 */
using System;
using System.DirectoryServices;
using System.Text;
using Microsoft.Win32;

namespace Obrefen.CalveLor.WFCommonCS
{
    public class SIDUtils
    {
        public const string ProfileListRootKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList\";
        public string GetSidString(string strLogon)
        {
            string sid = "";

            int index = strLogon.IndexOf('\\');
            if (index == -1)
            {
                index = strLogon.IndexOf('@');
            }

            string domain, name;
            if (index != -1)
            {
                domain = strLogon.Substring(0, index);
                name = strLogon.Substring(index + 1);
            }
            else
            {
                domain = System.Environment.MachineName;
                name = strLogon;
            }

            DirectoryEntry ent = null;
            try
            {
                ent = new DirectoryEntry("WinNT://" + domain + "/" + name);
                PropertyCollection propCollection = ent.Properties;
                // Any failure, such as an unknown account, is caught and gives an empty string.
                Object ob = propCollection["objectSid"].Value;
                if (ob != null)
                {
                    sid = ConvertByteToStringSid((byte[])ob);
                }
            }
            catch (Exception)
            {
                sid = "";
            }
            return sid;
        }

        /// <summary>
        /// Reads the standard binary layout: byte 0 is the revision, byte 1 the number of
        /// sub-authorities, bytes 2 to 7 the identifier authority, then that many 32-bit
        /// little-endian sub-authorities starting at offset 8. An array too short for that count
        /// throws inside the try and gives an empty string.
        /// </summary>
        public string ConvertByteToStringSid(Byte[] sidBytes)
        {
            StringBuilder strSid = new StringBuilder();
            strSid.Append("S-");

            try
            {
                // Add SID revision.
                strSid.Append(sidBytes[0].ToString(System.Globalization.CultureInfo.InvariantCulture));
                // Next six bytes are SID authority value.
                if (sidBytes[2] != 0 || sidBytes[3] != 0)
                {
                    string strAuth = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "0x{0:2x}{1:2x}{2:2x}{3:2x}{4:2x}{5:2x}",
                        (Int16)sidBytes[1],
                        (Int16)sidBytes[2],
                        (Int16)sidBytes[3],
                        (Int16)sidBytes[4],
                        (Int16)sidBytes[5],
                        (Int16)sidBytes[6]);
                    strSid.Append("-");
                    strSid.Append(strAuth);
                }
                else
                {
                    // Bytes 4 to 7 form a big-endian number. For 01 02 00 00 00 00 00 05 20 00 00
                    // 00 20 02 00 00 this gives 5, the loop then adds 32 and 544, and the result
                    // is S-1-5-32-544.
                    long iVal = (Int32)(sidBytes[7]) +
                        (Int32)(sidBytes[6] << 8) +
                        (Int32)(sidBytes[5] << 16) +
                        (Int32)(sidBytes[4] << 24);
                    strSid.Append("-");
                    strSid.Append(iVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }

                // Get sub authority count...
                int iSubCount = Convert.ToInt32(sidBytes[1]);
                int idxAuth = 0;
                for (int i = 0; i < iSubCount; i++)
                {
                    idxAuth = 8 + i * 4;
                    UInt32 iSubAuth = BitConverter.ToUInt32(sidBytes, idxAuth);
                    strSid.Append("-");
                    strSid.Append(iSubAuth.ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            catch (Exception)
            {
                return "";
            }

            return strSid.ToString();
        }

        public string getSidUser(string currentUser)
        {
            string sidUser = GetSidString(currentUser);
            string userName = currentUser;

            try
            {
                RegistryKey regKey = Registry.LocalMachine;
                String Key = ProfileListRootKey + sidUser;
                // The key is only read, so it is opened read-only.
                RegistryKey regkey = regKey.OpenSubKey(Key);
                long SubCount = regkey.ValueCount;
                if (SubCount > 0)
                {
                    userName = (string)regkey.GetValue("ProfileImagePath");
                    int index = userName.LastIndexOf(@"\");
                    if (index >= 0)
                    {
                        userName = userName.Remove(0, index + 1);
                    }
                }
            }
            catch (Exception)
            {
                userName = currentUser;
            }
            return userName;
        }


    }
}
