using System;

namespace Obrefen.CalveLor.Rms.Attributes
{
	/// <summary>
	/// Provides an extended attribute for RMS specific actual names for attributes
	/// </summary>
	[AttributeUsage(AttributeTargets.Property |
	AttributeTargets.Field | AttributeTargets.Parameter |
		AttributeTargets.ReturnValue)]
	public class RmsSupportedAttribute:SupportedAttribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="actualName">RMS specific actual name</param>
		/// <param name="attributeType">Attribute Type</param>
		/// <param name="displayName">Display Name</param>
		/// <param name="editable">Editable flag</param>
		/// <param name="mappingPossible">Mappable flag</param>
		public RmsSupportedAttribute(
			string actualName,
			AttributeType attributeType,
			string displayName,
			bool editable,
			bool mappingPossible)
		{
			// All five values are set from the constructor arguments, so an attribute use must
			// give every one; the only difference from SPSupportedAttribute is the concrete type
			// that extractors filter on.
			ActualName = actualName;
			AttributeType = attributeType;
			DisplayName = displayName;
			Editable = editable;
			MappingPossible = mappingPossible;
		}
	}
}
