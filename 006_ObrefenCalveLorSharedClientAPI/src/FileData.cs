using System;
using System.Runtime.InteropServices;

namespace Obrefen.CalveLor.SharedClientAPI
{
	/// <summary>
	/// WIN32_FIND_DATA as FtpFindFirstFile fills it. The FILETIMEs are kept as pairs of uints
	/// so that no 8-byte member moves the name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class FileData
	{
		public uint fileAttributes;
		public uint creationTimeLow;
		public uint creationTimeHigh;
		public uint lastAccessTimeLow;
		public uint lastAccessTimeHigh;
		public uint lastWriteTimeLow;
		public uint lastWriteTimeHigh;
		public uint fileSizeHigh;
		public uint fileSizeLow;
		public uint reserved0;
		public uint reserved1;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string fileName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string alternateFileName;
	}
}
