using System;
using System.Collections;
using System.Reflection;
using System.IO;
using Obrefen.CalveLor.Rms.Security;
using Obrefen.CalveLor.Rms.Net;


namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Creates connectors by searching connector assemblies.
	/// </summary>
	public class ConnectorFactory
	{
		/// <summary>
		/// The default search location of connector binaries is in $RMS_Home/bin.
		/// </summary>
		private const string RmsBinDirectory = "bin";

		/// <summary>
		/// Loads the connector based on the specified connector type given.
		/// </summary>
		/// <param name="type">The connector type.</param>
		/// <param name="name">An arbitrary name.</param>
		/// <param name="suggestedPath">Suggested path of the where the connector
		/// is residing.</param>
		/// <returns></returns>
		private Connector LoadConnector(DmsType type, string name, string suggestedPath)
		{
		

			//use suggestedPath to locate the assembly
			string path = suggestedPath;

			Connector connector = null;

			// A null, empty or missing suggested path falls back first to the connector directory,
			// then to bin under the RMS install directory. A suggested path that exists is
			// searched on its own, even if it holds no match.
			if (suggestedPath == null ||
				suggestedPath == "" ||
				!Directory.Exists(suggestedPath))
			{
				//path is not given or does not exist, use the default connector path.
				path = Utils.GetConnectorDirectory();

				if (!Directory.Exists(path))
				{
					//still doesn't exist!?  Last chance is to use $RMS_HOME/bin
					path = Path.Combine(Utils.GetRmsInstallDirectory(), RmsBinDirectory);

					if (!Directory.Exists(path))
					{
						//no where else to go!
						return null;
					}
				}
			}

			bool found = false;

			//all connectors will subclass Connector.  Use this to signify the connector we want
			//while walking the connector path directory.
			Type connectorType = typeof(Connector);

			Connector conn;
			Assembly asm;

			// The walk is not recursive. Directory.GetFiles gives no fixed order, so if two
			// assemblies provide a connector for the same DmsType, which one is returned is not
			// fixed.
			foreach (string file in Directory.GetFiles(path))
			{
				if (found)
				{
					//this is if we find it in the suggestedPath and we don't need to walk the rest
					//of the files.
					break;
				}
				// ToLower makes the check case-insensitive, so .DLL files are included.
				if (file.ToLower().EndsWith(".dll"))
				{

					try
					{
						// A load failure, a GetTypes failure or a throwing constructor ends the
						// scan of this file only; the catch below moves on to the next file.
						asm = Assembly.LoadFrom(file);

						//take each type in the assembly
						foreach (Type type2 in asm.GetTypes())
						{
							//examine those that are subclass from Connector.
							if (type2.IsSubclassOf(connectorType))
							{
									
								// Every Connector subclass found is instantiated just to read its
								// Type, so constructors of non-matching connectors run as well.
								// Each subclass needs a public parameterless constructor.
								conn = (asm.CreateInstance(type2.ToString(), false)) as Connector;

								//if the instance variable is not empty, it was an instance of the Connector.
								if (conn != null)
								{
									found = false;

									//if the object's type is the same as the type we are searching for,
									//then we have found the right connector.  Set the selected connector
									//object.
									if (conn.Type == type)
									{
										found = true;
										// Only the returned connector receives the caller's name.
										conn.Name = name;
										connector = conn;
										// Leaves only the type loop; the found check at the top of
										// the file loop then ends the walk.
										break;
									}
								}
							}
						}
					}
					catch (Exception)
					{
						//problem loading connector, to bad.  Just keep walking.
					}
				}
			}

			// Null when no directory exists or when no connector reports the requested type.
			return connector;
		}
	

		protected ConnectorFactory()
		{			
		}

		private static ConnectorFactory _instance = null;

		/// <summary>
		/// This is a lock object hack to provide a synchronizer for the constructor
		/// to ensure that the constructor does not get called twice by multiple instances
		/// of the call.
		/// </summary>
		private static object _instanceLock = new Object();

		/// <summary>
		/// The single instance of the factory.
		/// </summary>
		public static ConnectorFactory Instance
		{
			get
			{
				// The lock ensures that only one instance is created when several threads ask at
				// once.
				lock(_instanceLock)
				{
					if (_instance == null)
					{
						_instance = new ConnectorFactory();
					}
				}

				return _instance;
			}
		}
		

		///////////////////////////// CILENT FUNCTIONs ///////////////////////////
		// Defines client functions callable by other code.
		/////////////////////////////////////////////////////////////////
		public Connector CreateConnector(DmsType type, 
			string name)
		{
			return LoadConnector(type, name, null);
		}

		public Connector CreateConnector(DmsType type, 
			string name,
			string suggestedPath)
		{
			return LoadConnector(type, name, suggestedPath);
		}
		

		private Hashtable _connectorTable = new Hashtable();
	}
}
