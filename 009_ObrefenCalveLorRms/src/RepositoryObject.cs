/*
 * Base type for items held in a repository. It holds the name, ID, parent ID, content type,
 * stream, length, location, attributes, context and path array, and declares virtual operations
 * that throw NotImplementedException unless a subclass overrides them. Connector's StoreObject,
 * RetrieveObject and UpdateObject take or return this type. Container derives from it and returns
 * true from IsContainer. The setters only store the value and never check or convert it.
 */
using System;
using System.IO;
using System.Collections;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// Has an AttributeCollection which contains the AttributeEntry objects
	/// for the object.
	/// </summary>
	public class RepositoryObject
	{		
		/// <summary>
		/// Returns the name of the RepositoryObject.
		/// </summary>
		public virtual string ActualName 
		{
			get
			{
				return _actualName;
			}
			set
			{
				_actualName = value;
			}
		}

		/// <summary>
		/// Return the mimeType of the RepositoryType
		/// </summary>
		public virtual string ContentType
		{
			// Inside this class the name ContentType means this property. Reaching the static
			// ContentType mapping class from here needs its namespace-qualified name.
			get
			{
				return _contentType;
			}
			set
			{
				_contentType = value;
			}
		}

		public virtual System.IO.Stream ContentStream
		{
			get
			{
				// Only the reference is held. This class never reads, rewinds or disposes the
				// stream.
				return _contentStream;
			}
			set
			{
				_contentStream = value;
			}
		}

		public virtual string ID
		{
			get
			{
				// ID reads and writes the handle field, and ParentID does the same for the parent
				// handle.
				return _handle;
			}
			set
			{
				_handle = value;
			}
		}

		public virtual bool IsContainer
		{
			get
			{
				// Container overrides this to return true, so callers can test it instead of
				// checking the runtime type.
				return false;
			}
		}

		/// <summary>
		/// Length of the object.
		/// </summary>
		public virtual int Length
		{
			get
			{
				// The length is stored as an int, so a value above Int32.MaxValue cannot be held
				// here.
				return _length;
			}
			set
			{
				_length = value;
			}
		}

		/// <summary>
		/// Returns the repository storage location of the object.
		/// </summary>
		public virtual string PhysicalLocation
		{
			get
			{
				return _physicalLocation;
			}
			set
			{
				_physicalLocation = value;
			}
		}

		/// <summary>
		/// Sets the parent folder of the object.
		/// </summary>
		public virtual string ParentID
		{
			get
			{
				return _parentHandle;
			}
			set
			{
				_parentHandle = value;
			}
		}

		/// <summary>
		/// Contains AttributeEntry objects inside.
		/// </summary>
		public virtual AttributeCollection Attributes
		{
			get
			{
				// Null until it is set, because no collection is created by default. The getter
				// returns the shared reference, so adding entries through it changes this object's
				// own attributes.
				return _attributes;
			}
			set
			{
				_attributes = value;
			}
		}

		public virtual string CurrentVersion  
		{
			get
			{
				return _currentVersion;
			}
		}

		public virtual IList Versions
		{
			get
			{
				return _versions;
			}
		}

		public virtual RepositoryContext Context
		{
			get
			{
				return _context;
			}
			set
			{
				_context = value;
			}
		}

		public virtual string [] PathCollection
		{
			set
			{
				_pathCollection = value;
			}
			get
			{
				return _pathCollection;
			}
        }

		public virtual void Store(string destinationId)
		{
			// Store and every operation below have no base behavior and throw until a subclass
			// overrides them.
			throw new NotImplementedException();
		}

		public virtual void Retrieve()
		{
			throw new NotImplementedException();
		}

		public virtual string CopyTo(string destinationId, bool overwrite)
		{
			throw new NotImplementedException();
		}

		public virtual string MoveTo(string destinationId, bool overwrite)
		{
			throw new NotImplementedException();
		}

		public virtual void Delete()
		{
			throw new NotImplementedException();
		}

		public virtual void Rename(string name)
		{
			throw new NotImplementedException();
		}


		public virtual bool Exists()
		{
			throw new NotImplementedException();
		}

		public virtual void Refresh()
		{
			throw new NotImplementedException();
		}

		public virtual void RefreshAttributes()
		{
			throw new NotImplementedException();
		}

		public virtual void RefreshAttributes(AttributeCollection attributes)
		{
			throw new NotImplementedException();
		}

		public virtual void SaveAttributes()
		{
			throw new NotImplementedException();
		}
		
		public virtual void SaveAttribute(AttributeEntry entry)
		{
			throw new NotImplementedException();
		}

		private string			_actualName;

		private string			_handle;

		private string			_physicalLocation;

		private string			_parentHandle;

		private AttributeCollection	_attributes;

		private string			_currentVersion;

		private IList			_versions;

		private RepositoryContext	_context;

		private System.IO.Stream 	_contentStream;

		private string			_contentType;

		private int				_length;

		private	string[]		_pathCollection;
	}
}
