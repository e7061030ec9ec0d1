using System;
using System.IO;
using Obrefen.CalveLor.SharedClientAPI.Win32;
using System.Text;

namespace Obrefen.CalveLor.SharedClientAPI.Utils
{
	/// <summary>
	/// Provides some file util functions
	/// </summary>
	public class FileUtil
	{
		protected string file = "";

		public FileUtil(string filePath)
		{
			file = filePath;
		}

		/// <summary>
		/// To check whether the file is locked. Some applications may keep 
		/// handles to files and may hold on to these files.
		/// </summary>
		/// <returns>True/False</returns>
		public virtual  bool IsFileLocked()
		{
			// The file is opened with FileShare.None. Any failure counts as locked, including a
			// missing file or denied access.
			bool bRet = false;

			try
			{
				FileStream s = File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
				s.Close();
			}
			catch(Exception oEx)
			{
				bRet = true;
			}
			return bRet;
		}

        /// <summary>
        /// Creates a unique .xpf file name in the target directory and
        /// optionally copies this file to it.
        /// </summary>
        /// <param name="targetdirectoryFullPath">Directory the file is created in</param>
        /// <param name="filePrefix">Prefix of the temporary file name</param>
        /// <param name="copyXPIF">If TRUE this file is copied to the new path</param>
        /// <returns>File Path</returns>
        public virtual string CreateTempXpifFile( string targetdirectoryFullPath, 
                                                    string filePrefix,
                                                    bool copyXPIF)
		{
            // The name from GetTempFileName is deleted right away. Only its base name is kept,
            // with a .xpf extension. Up to 10 names are tried.
            string fileXPF = "";
            string filenameXPF = "";
            string SourceFilenameXPF = file;
			
			StringBuilder sb = new StringBuilder(1000,1000);
			int count = 10;
			
			// loop it for the unique file name
			for(; count>0; count--)
			{
				WindowsAPI.GetTempFileName(targetdirectoryFullPath, filePrefix, 0, sb);

                string TempFilenameXPF = sb.ToString();
                File.Delete(TempFilenameXPF);
                filenameXPF = Path.GetFileNameWithoutExtension(TempFilenameXPF) + ".xpf";

				// break the loop when we found an unique filename 
				if(!File.Exists(targetdirectoryFullPath + "\\" + filenameXPF))
				{ 
					break;
				}
			}

			// count reaches 0 only if all 10 candidate .xpf names already existed. The result is
			// then "", and a requested copy to "" throws.
			if (count <= 0)	// raise the error
			{
                fileXPF = "";
			}
			else	//succeed
			{
                fileXPF = targetdirectoryFullPath + "\\" + filenameXPF;
			}

            if (copyXPIF)
            {
                File.Copy(SourceFilenameXPF, fileXPF, true);
            }

            return fileXPF;
		}
	}
}
