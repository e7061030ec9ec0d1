using System;

namespace Obrefen.CalveLor.Rms.Attributes
{
	/// <summary>
	/// Stored procedure supported attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Property |
	AttributeTargets.Field | AttributeTargets.Parameter |
		AttributeTargets.ReturnValue)]
	public class SPSupportedAttribute : SupportedAttribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="actualName">stored procedure specific actual name</param>
		/// <param name="attributeType">Attribute Type</param>
		/// <param name="displayName">Display Name</param>
		/// <param name="editable">Editable flag</param>
		/// <param name="mappingPossible">Mappable flag</param>
		public SPSupportedAttribute(
			string actualName,
			AttributeType attributeType,
			string displayName,
			bool editable,
			bool mappingPossible)
		{
			// Same body as RmsSupportedAttribute; extractors tell the two apart only by the
			// concrete attribute type passed to them.
			ActualName = actualName;
			AttributeType = attributeType;
			DisplayName = displayName;
			Editable = editable;
			MappingPossible = mappingPossible;
		}
	}
}
