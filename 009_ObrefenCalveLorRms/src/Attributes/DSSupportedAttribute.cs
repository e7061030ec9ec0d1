using System;

namespace Obrefen.CalveLor.Rms.Attributes
{
	/// <summary>
	/// Provides an extended attribute for DS specific actual names for attributes
	/// </summary>
	[AttributeUsage(AttributeTargets.Property |
	AttributeTargets.Field | AttributeTargets.Parameter |
		AttributeTargets.ReturnValue)]
	public class DSSupportedAttribute : SupportedAttribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="actualName">DS specific actual name</param>
		/// <param name="attributeType">Attribute Type</param>
		/// <param name="displayName">Display Name</param>
		/// <param name="editable">Editable flag</param>
		/// <param name="mappingPossible">Mappable flag</param>
		public DSSupportedAttribute(
			string actualName,
			AttributeType attributeType,
			string displayName,
			bool editable,
			bool mappingPossible)
		{
			ActualName = actualName;
			AttributeType = attributeType;
			DisplayName = displayName;
			Editable = editable;
			MappingPossible = mappingPossible;
		}
	}
}
