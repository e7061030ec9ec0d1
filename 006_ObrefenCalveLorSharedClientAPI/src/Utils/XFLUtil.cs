/*
 * Reads a list file with an .xfl extension, splitting each line on ',' or ';' and returning the
 * first field of every line as an array of entry names. It returns null when the file is locked,
 * has another extension, lists itself, or yields no entries.
 */
using System;
using System.IO;
using System.Collections;

namespace Obrefen.CalveLor.SharedClientAPI.Utils
{
	public class XFLUtil:FileUtil
	{
		public XFLUtil(string filePath)
			:base(filePath)
		{}
		
		public string[] ReadEntries()
		{
			if(this.IsFileLocked())
				return null;
			ArrayList liredFileNames = new ArrayList();
			if (Path.GetExtension(file).ToLower()!=".xfl")
				return null;
			string strDelimeter = ",;";
			char[] delimeters = strDelimeter.ToCharArray();
			string[] itemParms = null;
			string line;
			StreamReader reader = null;
			reader = new StreamReader(file);
			while ((line = reader.ReadLine()) != null)		//read and process each line
			{
				// Either delimiter splits a line, so "a.pdf;x" gives the entry "a.pdf", and an
				// empty line still adds one empty entry.
				itemParms = line.Split(delimeters);
				
				string file = itemParms[0].Trim();
				string fileArg = string.Empty;
				if(itemParms.Length>1)
					fileArg = itemParms[1].Trim();
				if(file.ToLower() == this.file.ToLower())
				{
					reader.Close();
					return null;
				}
				liredFileNames.Add(file);
			}
			reader.Close();
			if(liredFileNames.Count==0)
				return null;
			return (string[])liredFileNames.ToArray(typeof(string));
		}
	}
}
