using System;
using System.IO;
using System.Text;

namespace Obrefen.CalveLor.SharedClientAPI.Win32
{
	/// <summary>
	/// Windows API calls of the shared client, done in managed code.
	/// </summary>
	public static class WindowsAPI
	{
		/// <summary>
		/// As Win32 GetTempFileName: the name is path\ppp&lt;4 hex digits&gt;.TMP with the first three
		/// characters of the prefix. With uUnique 0 a new empty file is created under the first free
		/// number, counting from the clock; otherwise uUnique is the number and no file is made.
		/// Returns the number, 0 on failure.
		/// </summary>
		public static uint GetTempFileName(string lpPathName, string lpPrefixString, uint uUnique, StringBuilder lpTempFileName)
		{
			string prefix = lpPrefixString.Length > 3 ? lpPrefixString.Substring(0, 3) : lpPrefixString;
			uint number = uUnique != 0 ? uUnique & 0xFFFF : (uint)Environment.TickCount % 0xFFFF + 1;
			lpTempFileName.Length = 0;
			try
			{
				for (int tries = 0; tries < 0xFFFF; tries++, number = number % 0xFFFF + 1)
				{
					string name = Path.Combine(lpPathName, String.Format("{0}{1:X4}.TMP", prefix, number));
					if (uUnique != 0)
					{
						lpTempFileName.Append(name);
						return number;
					}
					if (!File.Exists(name))
					{
						new FileStream(name, FileMode.CreateNew).Close();
						lpTempFileName.Append(name);
						return number;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
			}
			return 0;
		}
	}
}
