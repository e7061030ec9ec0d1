using System.IO;
using obrefen.dgpcmncs.core.tools;
using Obrefen.CalveLor.Administration;
using Obrefen.CalveLor.Logging;
using Obrefen.CalveLor.UserManagement;

namespace Obrefen.CalveLor.Backup
{
	/// <summary>
	/// Copies the Process Manager stores into a backup folder; a failure is thrown.
	/// </summary>
	public class BackupOperations
	{
		private static readonly CommonLogger2 _logger = new CommonLogger2(typeof(BackupOperations));

		/// <summary>
		/// The stores, each as its subfolder in a backup and its file in the install folder: the
		/// workflow server's data file and the sign-in user store.
		/// </summary>
		internal static string[][] Stores
		{
			get
			{
				return new string[][] {
					new string[] { "workflow", Path.Combine(Config.GetInstallationDirectory(), "WFDB", "WFDBServer.dat") },
					new string[] { "users", UserStore.FilePath } };
			}
		}

		/// <summary>
		/// The file of a store inside a backup folder.
		/// </summary>
		internal static string InBackup(string folder, string[] store)
		{
			return Path.Combine(folder, store[0], Path.GetFileName(store[1]));
		}

		/// <summary>
		/// Copies every store into its subfolder of folder, replacing an earlier backup there.
		/// </summary>
		public void Backup(string folder)
		{
			_logger.TraceEntry("Backup", "folder: {0}", folder);
			foreach (string[] store in Stores)
			{
				Directory.CreateDirectory(Path.Combine(folder, store[0]));
				File.Copy(store[1], InBackup(folder, store), true);
			}
			_logger.TraceExit("Backup");
		}
	}

	/// <summary>
	/// Copies the Process Manager stores back from a backup folder; a failure is thrown.
	/// </summary>
	public class RestoreOperations
	{
		private static readonly CommonLogger2 _logger = new CommonLogger2(typeof(RestoreOperations));

		/// <summary>
		/// Checks that folder holds every store, stops the services, copies the stores back and
		/// starts the services again.
		/// </summary>
		public void Restore(string folder)
		{
			_logger.TraceEntry("Restore", "folder: {0}", folder);
			foreach (string[] store in BackupOperations.Stores)
			{
				if (!File.Exists(BackupOperations.InBackup(folder, store)))
				{
					throw new FileNotFoundException("The backup holds no " + store[0] + " store.", BackupOperations.InBackup(folder, store));
				}
			}
			ServiceManager services = new ServiceManager();
			services.StopServices(ConfigType.CALVELOR);
			foreach (string[] store in BackupOperations.Stores)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(store[1]));
				File.Copy(BackupOperations.InBackup(folder, store), store[1], true);
			}
			services.StartServices(ConfigType.CALVELOR);
			_logger.TraceExit("Restore");
		}
	}
}
