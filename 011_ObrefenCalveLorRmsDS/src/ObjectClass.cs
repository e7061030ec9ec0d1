#region References
using obrefen.dgpcmncs.core.diagnostics;
#endregion

namespace Obrefen.CalveLor.Rms.DS
{
	/// <summary>
	/// Represents a DS object class.
	/// </summary>
	public class ObjectClass 
	{
		#region Constructors

		/// <summary>
		/// Creates an instance of <see cref="ObjectClass">object class</see>.
		/// </summary>
		/// <returns>A new <see cref="ObjectClass">object class</see> instance.</returns>
		public ObjectClass() 
		{
			// Only traces; every field starts null, including Properties, which must be assigned
			// before use.
			CommonLogger.TraceEntry(GetType().FullName, "ObjectClass");
			CommonLogger.TraceExit(GetType().FullName, "ObjectClass");
		}
		
		#endregion

		#region Fields

		private string						_displayName;
		private string						_internalName;
		/// <summary>
		/// Holds a class name, not a reference to another ObjectClass.
		/// </summary>
		private string						_baseClass;
		private ObjectClassPropertyDictionary	_properties;

		#endregion

		#region Accessors

		#region BaseClass

		/// <summary>
		/// Gets or sets the base class of the object class.
		/// </summary>
		public string BaseClass 
		{
			get 
			{
				return _baseClass;
			}
			set 
			{
				_baseClass	=	value;
			}
		}
		
		#endregion
		#region DisplayName

		/// <summary>
		/// Gets or sets the display name of the <see cref="ObjectClass">object class</see>.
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
		/// Gets or sets the internal name of the <see cref="ObjectClass">object class</see>.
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
		#region Properties

		/// <summary>
		/// Gets or sets a collection of <see cref="ObjectClassProperty">object class properties</see>
		/// associated with the <see cref="ObjectClass">object class</see>.
		/// </summary>
		public ObjectClassPropertyDictionary Properties 
		{
			get 
			{
				// Null until assigned; never created here.
				return _properties;
			}
			set 
			{
				_properties	=	value;
			}
		}
		
		#endregion

		#endregion
	}
}
