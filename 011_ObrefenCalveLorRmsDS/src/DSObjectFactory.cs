#region Using Directives
using System;
using obrefen.dgpcmncs.core.diagnostics; 
using Obrefen.CalveLor.Rms.Net;
#endregion

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// Maps ids and abstract types onto concrete DS repository objects. The instance is only
	/// reachable through Instance.
	/// </summary>
	public sealed class DSObjectFactory : RepositoryObjectFactory
	{
		#region Ctors
		private DSObjectFactory()
		{
			CommonLogger.TraceEntry(
				this.GetType().FullName, 
				"DSObjectFactory"
			);
			CommonLogger.TraceExit(
				this.GetType().FullName, 
				"DSObjectFactory"
			);
		}
		#endregion

		#region Methods
		public static DSObjectFactory Instance 
		{
			get 
			{
				CommonLogger.TraceEntry(
					"Obrefen.CalveLor.Rms.DS.DSObjectFactory", 
					"get_Instance"
				);
				// Lazy creation takes no lock, so two threads reading Instance for the first time
				// at once can each build a separate factory.
				if (_instance == null) 
				{
					_instance = new DSObjectFactory();
				}
				CommonLogger.TraceExit(
					"Obrefen.CalveLor.Rms.DS.DSObjectFactory", 
					"get_Instance"
				);
				return _instance;
			}
		}

		/// <summary>
		/// Create a new instance of a repository object using the supplied object id.  The 
		/// method will evaluate the object id to determine which type of repository object to 
		/// instantiate.
		/// </summary>
		/// <param name="objectId">The repository object's id.</param>
		public override RepositoryObject CreateObject(string objectId)
		{
			CommonLogger.TraceEntry(
				this.GetType().FullName, 
				"CreateObject(string)"
			);

			// Empty and null ids are rejected here, so the prefix checks below never see them.
			if (objectId == null || objectId.Length == 0)
			{
				throw ExceptionFactory.Instance.CreateDSException(
					ErrorCode.ExceptionDSIDIsInvalid, "null or empty"
				);
			}

			RepositoryObject repositoryObject;
			// Matching is case-sensitive and uses only the prefix. "File-" and "Document-" both
			// yield a document, and any other prefix throws.
			if(objectId.StartsWith("File-") || objectId.StartsWith("Document-"))
			{
				repositoryObject = new DSDocument();
			}
			else if(objectId.StartsWith("Collection-"))
			{
				repositoryObject = new DSCollection();
			}
			else
			{
				throw ExceptionFactory.Instance.CreateDSException(
					ErrorCode.ExceptionDSIDIsInvalid, objectId
				);
			}			
			// The id is assigned only on this overload. Objects created from a Type come back with
			// no ID set.
			repositoryObject.ID = objectId;

			CommonLogger.TraceExit(
				this.GetType().FullName, 
				"CreateObject(string)"
			);
			return repositoryObject;
		}

		/// <summary>
		/// Create a new instance of a repository object using the supplied object type.
		/// </summary>
		/// <param name="type">A System.Type that represents the type of RepositoryObject to 
		/// instantiate.</param>
		public override RepositoryObject CreateObject(Type type)
		{
			CommonLogger.TraceEntry(
				this.GetType().FullName,
				"CreateObject(Type)"
			);

			if (type == null)
			{
				throw ExceptionFactory.Instance.CreateDSException(
					ErrorCode.ExceptionDSTypeIsInvalid, "null"
				);
			}

			RepositoryObject repositoryObject;
			// Only the exact types Document and Container are accepted. Subclasses of either fail
			// the equality test and throw.
			if(type == typeof(Document))
			{
				repositoryObject = new DSDocument();
			}
			else if(type == typeof(Container))
			{
				repositoryObject = new DSCollection();
			}
			else
			{
				throw ExceptionFactory.Instance.CreateDSException(
					ErrorCode.ExceptionDSTypeIsInvalid, type.ToString()
				);
			}
					
			CommonLogger.TraceExit(
				this.GetType().FullName,
				"CreateObject(Type)"
			);

			return repositoryObject;
		}
		#endregion

		#region Data
		private static DSObjectFactory _instance;
		#endregion
	}
}
