#region References
using System;
using obrefen.dgpcmncs.core.diagnostics;
#endregion

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// Represents an <see cref="ObjectClass">object class</see> property.
	/// </summary>
	public class ObjectClassProperty 
	{
		#region Constructors

		/// <summary>
		/// Instantiates a new <see cref="ObjectClassProperty">object class property</see>
		/// instance.
		/// </summary>
		public ObjectClassProperty() 
		{
			// Only traces; all strings start null and IsReadOnly starts false.
			CommonLogger.TraceEntry(GetType().FullName, "ObjectClassProperty");
			CommonLogger.TraceExit(GetType().FullName, "ObjectClassProperty");
		}
		
		#endregion

		#region Fields

		private string		_internalName;
		private string		_displayName;
		/// <summary>
		/// Kept as a raw string and never checked here against any known type.
		/// </summary>
		private string		_type;
		private string		_description;		
		/// <summary>
		/// False unless set.
		/// </summary>
		private bool		_isReadOnly;

		#endregion

		#region Accessors

		#region Description

		/// <summary>
		/// Gets or sets the description of the  <see cref="ObjectClassProperty">object class property</see>.
		/// </summary>
		public string Description 
		{
			get 
			{
				return _description;
			}
			set 
			{
				_description	=	value;
			}
		}
		
		#endregion
		#region DisplayName

		/// <summary>
		/// Gets or sets the display name of the  <see cref="ObjectClassProperty">object class property</see>.
		/// </summary>
		public string DisplayName 
		{
			get 
			{
				return _displayName;
			}
			set 
			{
				_displayName	=	value;
			}
		}
		
		#endregion
		#region InternalName

		/// <summary>
		/// Gets or sets the internal name of the  <see cref="ObjectClassProperty">object class property</see>.
		/// </summary>
		public string InternalName 
		{
			get 
			{
				return _internalName;
			}
			set 
			{
				_internalName	=	value;
			}
		}
		
		#endregion
		#region IsReadOnly

		/// <summary>
		/// Gets or sets a flag indicating whether or not the  <see cref="ObjectClassProperty">object class property</see>
		/// is read-only.
		/// </summary>
		public bool IsReadOnly 
		{
			get 
			{
				return _isReadOnly;
			}
			set 
			{
				_isReadOnly	=	value;
			}
		}
		
		#endregion
		#region Type

		/// <summary>
		/// The raw type name as given; nothing here validates it.
		/// </summary>
		public string Type 
		{
			get 
			{
				return _type;
			}
			set 
			{
				_type	=	value;
			}
		}
		
		#endregion

		#endregion
	}
}
