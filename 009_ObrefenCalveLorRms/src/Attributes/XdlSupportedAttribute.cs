using System;

namespace Obrefen.CalveLor.Rms.Attributes
{
    /// <summary>
    /// Xdl version of SupportedAttribute
    /// </summary>
    [AttributeUsage(
       AttributeTargets.Property |
        AttributeTargets.Field |
        AttributeTargets.Parameter |
        AttributeTargets.ReturnValue)]
    public class XdlSupportedAttribute : SupportedAttribute
    {

        /// <summary>
        /// Constructor for Xdl version of SupportedAttribute
        /// </summary>
        /// <param name="actualName">Name of the property as specified on xdl file that generated this code</param>
        /// <param name="attributeType">Type of attribute (jdf, rms, customized, operator)</param>
        /// <param name="displayName">Name of the property as it will be displayed in the operator UI</param>
        /// <param name="editable">Indicates if the property can be modified by the user through the operator UI</param>
        /// <param name="mappingPossible">Indicates if the property will be dynamically mapped by the operator or not</param>
        public XdlSupportedAttribute(string actualName, AttributeType attributeType, string displayName, bool editable, bool mappingPossible)
        {
            // Every property is set only here, so each value is fixed when the attribute is
            // declared.
            this.ActualName = actualName;
            this.AttributeType = attributeType;
            this.DisplayName = displayName;
            this.Editable = editable;
            this.MappingPossible = mappingPossible;
        }

    }
}
