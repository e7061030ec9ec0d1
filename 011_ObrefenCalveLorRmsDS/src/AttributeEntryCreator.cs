using Obrefen.CalveLor.Rms.Attributes;
using System;
using System.Text;
using System.Resources;

namespace Obrefen.CalveLor.Rms.DS
{
    /// <summary>
    /// The AttributeEntryCreator class supplies methods for creating AttributeEntry instances.
    /// </summary>
    public sealed class AttributeEntryCreator
    {
        /// <summary>
        /// Shared by all calls; a name with no entry in the table is shown as given.
        /// </summary>
        private static Strings stringTable = new Strings();

        private AttributeEntryCreator()
        {
        }

        /// <summary>
        /// Sets only Editable and Type; the caller has already set the name and value fields.
        /// </summary>
        private static void FillNonExceptionAttributeData(ref AttributeEntry entry, DSSchema schema, 
            string key, string objectClassDisplayName)
        {
            // The cast to object makes this a reference null test, so an overloaded == on DSSchema
            // is not used.
            if ((object)schema != null)
            {
                ObjectClassProperty property = null;
                // Get the Class
                ObjectClass objClass = schema.ObjectClasses[objectClassDisplayName];
                // If its not Document or Collection or File then assume its File
                if (objClass == null)
                {
                    // Any class name not found in the schema falls back to the "File" class, so an
                    // unknown class still gets a type.
                    objClass = schema.ObjectClasses["File"];
                }
                // Get the Property
                string dsKey = AttributeMap.RmsToDS(key);
                // Keys with no mapping, or whose mapping is marked not possible, are looked up in
                // the schema under their own name.
                if (dsKey == null)
                {
                    dsKey = key;
                }
                // Contains is checked first so an attribute missing from the class leaves the
                // entry's Editable and Type untouched.
                if (objClass.Properties.Contains(dsKey))
                {
                    property = objClass.Properties[dsKey];
                }
                // Fill Values
                if (property != null)
                {
                    entry.Editable = !property.IsReadOnly;
                    // Schema type names are matched case-insensitively; any type outside these
                    // five leaves entry.Type as it was.
                    switch (property.Type.ToLower())
                    {
                        case "string":
                            entry.Type = AttributeType.String;
                            break;
                        case "boolean":
                            entry.Type = AttributeType.Boolean;
                            break;
                        case "date":
                            entry.Type = AttributeType.DateTime;
                            break;
                        case "integer":
                            entry.Type = AttributeType.Integer;
                            break;
                        case "float":
                            entry.Type = AttributeType.Float;
                            break;
                    }
                }
            }
            else
            {
                // With no schema nothing can be looked up, so the attribute is treated as editable
                // and its Type is left unset.
                entry.Editable = true;
            }
        }

        private static void FillExceptionAttributeData(ref AttributeEntry entry, DefaultAttribute attribute)
        {
            Type rmsSupportedAttributeType = typeof(RmsSupportedAttribute);
            // Editability and type come from the RmsSupportedAttribute on the enum member, not
            // from the schema.
            entry.Editable = SupportedAttributeExtractor.ExtractEditableFrom(attribute, rmsSupportedAttributeType);
            entry.Type = SupportedAttributeExtractor.ExtractAttributeTypeFrom(attribute, rmsSupportedAttributeType);
        }


        /// <summary>
        /// The CreateEntry method creates a new AttributeEntry instance.
        /// </summary>
        /// <param name="name">Name of the add-on attribute.</param>
        /// <param name="val">Value of the add_on attribute.</param>
        /// <param name="type">AttributeType of the add_on attribute.</param>
        /// <param name="editable">Editable flag of the add_on attribute.</param>
        /// <returns>AttributeEntry instance that was created.</returns>
        public static AttributeEntry CreateEntry(string name, string val, AttributeType type, bool editable)
        {
            return new AttributeEntry()
            {
                DisplayName = Translate(name),
                ActualName = name,
                Type = type,
                Value = val,
                Editable = editable
            };
        }

        /// <summary>
        /// The CreateEntry method creates a new AttributeEntry instance.
        /// </summary>
        /// <param name="name">Internal name of the attribute defined by the IMS spec.</param>
        /// <param name="val">Current value of the attribute.</param>
        /// <param name="objectClassDisplayName">Internal DocuShare name of the Class of the 
        /// document, collection or file.</param>
        /// <param name="schema"><see cref="DSSchema"/> that represents the DocuShare Schema.</param>
        /// <returns>
        /// If the schema is not null, then the editble flag, Type of the address and display name of 
        /// the attribute will be provided.  In addition, the value of the attribute will also be 
        /// provided.  If schema is null, then the ActualName, Value, Editable flag and Type values of 
        /// the attribute will not be supplied.  The DisplayName value will be provided.
        /// </returns>
        public static AttributeEntry CreateEntry(string name, string val, string objectClassDisplayName,
            DSSchema schema)
        {
            AttributeEntry result = new AttributeEntry();
            result.ActualName = name;
            result.DisplayName = Translate(name);
            result.Value = val;
            // These four names take their data from the enum attributes, so they never depend on
            // the schema or the object class.
            switch (name)
            {
                case "Handle":
                    FillExceptionAttributeData(ref result, DefaultAttribute.Handle);
                    break;
                case "Locked":
                    FillExceptionAttributeData(ref result, DefaultAttribute.Locked);
                    break;
                case "LockedBy":
                    FillExceptionAttributeData(ref result, DefaultAttribute.LockedBy);
                    break;
                case "Owner":
                    FillExceptionAttributeData(ref result, DefaultAttribute.Owner);
                    break;
                default:
                    FillNonExceptionAttributeData(ref result, schema, name, objectClassDisplayName);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The CreateEntry method creates a new AttributeEntry instance.
        /// </summary>
        /// <param name="attribute">Default attribute.</param>
        /// <param name="value">Value associated with the attribute.</param>
        /// <returns>AttributeEntry instance that was created.</returns>
        public static AttributeEntry CreateEntry(DefaultAttribute attribute, string value)
        {
            AttributeEntry result = new AttributeEntry();
            Type type = typeof(RmsSupportedAttribute);
            // The RMS name from the enum attribute is used both as ActualName and as the key for
            // the localized display name.
            string actualName = SupportedAttributeExtractor.ExtractActualNameFrom(attribute, type);
            result.ActualName = actualName;
            result.DisplayName = Translate(actualName);
            result.Value = value;
            result.Editable = SupportedAttributeExtractor.ExtractEditableFrom(attribute, type);
            result.Type = SupportedAttributeExtractor.ExtractAttributeTypeFrom(attribute, type);
            return result;
        }

        /// <summary>
        /// Gets localized name for the given attribute.
        /// </summary>
        /// <param name="s">Internal attribute name.</param>
        /// <returns>Localized name; if not found, returns the passed in value.</returns>
        private static string Translate(string s)
        {
            // A null result means no localized string exists, and the internal name is returned
            // unchanged.
            string ss = stringTable.GetString(s);
            if (ss != null)
            {
                return ss;
            }
            return s;
        }
    }
}
