using System;

namespace Obrefen.CalveLor.Backup
{
	/// <summary>
	/// Copies the Process Manager stores into a backup folder; a failure is thrown.
	/// </summary>
	public class BackupOperations
	{
		public void Backup(string folder)
		{
			throw new NotImplementedException("Backup is not available yet.");
		}
	}

	/// <summary>
	/// Copies the Process Manager stores back from a backup folder; a failure is thrown.
	/// </summary>
	public class RestoreOperations
	{
		public void Restore(string folder)
		{
			throw new NotImplementedException("Restore is not available yet.");
		}
	}
}
