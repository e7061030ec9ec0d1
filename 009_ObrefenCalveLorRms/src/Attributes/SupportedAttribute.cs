namespace Obrefen.CalveLor.Rms.Attributes
{
	/// <summary>
	/// Base of the attributes that describe how a standard attribute is named and handled in one
	/// kind of repository; each subclass stands for one kind.
	/// </summary>
	public abstract class SupportedAttribute : System.Attribute
	{
		/// <summary>
		/// The repository specific name of the attribute.
		/// </summary>
		public string ActualName { get; protected set; }

		public AttributeType AttributeType { get; protected set; }

		public string DisplayName { get; protected set; }

		public bool Editable { get; protected set; }

		public bool MappingPossible { get; protected set; }
	}
}
