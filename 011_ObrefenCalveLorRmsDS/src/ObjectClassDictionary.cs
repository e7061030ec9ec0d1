/*
 * Typed wrapper over DictionaryBase that stores ObjectClass values by string key and traces entry
 * and exit around each access.
 */
#region References
using System;
using System.Collections;
using obrefen.dgpcmncs.core.diagnostics;
#endregion

namespace Obrefen.CalveLor.Rms.DS 
{
	/// <summary>
	/// Represents a dictionary of <see cref="ObjectClass">object classes</see>.
	/// </summary>
	public class ObjectClassDictionary : DictionaryBase
	{
		#region Accessors

		#region Item

		public ObjectClass this[string key] 
		{
			get 
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_this[string]");
				CommonLogger.TraceExit(GetType().FullName, "get_this[string]");
				// A missing key returns null rather than throwing; the exit trace is written
				// before the lookup runs.
				return (ObjectClass)Dictionary[key];
			}
			set 
			{
				CommonLogger.TraceEntry(GetType().FullName, "set_this[string]");
				Dictionary[key]	=	value;
				CommonLogger.TraceExit(GetType().FullName, "set_this[string]");
			}
		}

		#endregion

		#region Keys

		public ICollection Keys 
		{
			get 
			{
				CommonLogger.TraceEntry(GetType().FullName, "get_Keys");
				CommonLogger.TraceExit(GetType().FullName, "get_Keys");
				return (Dictionary.Keys);
			}
		}

		#endregion

		#endregion

		#region Methods

		public void Add(string key, ObjectClass value) 
		{
			CommonLogger.TraceEntry(GetType().FullName, "Add");
			// Add throws on a duplicate key, whereas the indexer setter overwrites the existing
			// value.
			Dictionary.Add(key, value);
			CommonLogger.TraceExit(GetType().FullName, "Add");
		}

		public bool Contains(string key) 
		{
			CommonLogger.TraceEntry(GetType().FullName, "Contains");
			CommonLogger.TraceExit(GetType().FullName, "Contains");
			return (Dictionary.Contains(key));
		}

		#endregion
	}
}
