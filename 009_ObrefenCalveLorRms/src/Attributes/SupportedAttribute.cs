using System;

namespace Obrefen.CalveLor.Rms.Attributes
{
	/// <summary>
	/// Base of the attributes that describe how a standard attribute is named and handled in one
	/// kind of repository; each subclass stands for one kind.
	/// </summary>
	public abstract class SupportedAttribute : System.Attribute
	{
		private string _actualName;
		private AttributeType _attributeType;
		private string _displayName;
		private bool _editable;
		private bool _mappingPossible;

		/// <summary>
		/// The repository specific name of the attribute.
		/// </summary>
		public string ActualName
		{
			get { return _actualName; }
			protected set { _actualName = value; }
		}

		public AttributeType AttributeType
		{
			get { return _attributeType; }
			protected set { _attributeType = value; }
		}

		public string DisplayName
		{
			get { return _displayName; }
			protected set { _displayName = value; }
		}

		public bool Editable
		{
			get { return _editable; }
			protected set { _editable = value; }
		}

		public bool MappingPossible
		{
			get { return _mappingPossible; }
			protected set { _mappingPossible = value; }
		}
	}
}
