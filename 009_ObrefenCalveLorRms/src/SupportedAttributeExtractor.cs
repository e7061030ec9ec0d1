using System;
using System.Reflection;
using Obrefen.CalveLor.Rms.Attributes;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// This file is an addition to the fundamental rms api's.
	/// 
	/// Description
	///This class represents fetching the SupportedAttribute from the enum
	/// </summary>
	public abstract class SupportedAttributeExtractor
	{
		/// <summary>
		/// Extracts the actual name field
		/// </summary>
		/// <param name="value"></param>
		/// <param name="concreteAttributeType"></param>
		/// <returns></returns>
		public static string ExtractActualNameFrom(Enum value, Type concreteAttributeType)
		{
			// Each extractor repeats this lookup; a value that is not a single defined member
			// gives a null field and a NullReferenceException, not the default result.
			FieldInfo fi = value.GetType().GetField(value.ToString());
			SupportedAttribute[] attribs =
				(SupportedAttribute[])fi.GetCustomAttributes(concreteAttributeType, false);
			if (attribs.Length > 0)
			{
				// If more than one matching attribute is present, only the first one returned by
				// reflection is used.
				return attribs[0].ActualName;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Extracts the attribute type field
		/// </summary>
		/// <param name="value"></param>
		/// <param name="concreteAttributeType"></param>
		/// <returns></returns>
		public static AttributeType ExtractAttributeTypeFrom(Enum value, Type concreteAttributeType)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());
			SupportedAttribute[] attribs =
				(SupportedAttribute[])fi.GetCustomAttributes(concreteAttributeType, false);
			if (attribs.Length > 0)
			{
				return attribs[0].AttributeType;
			}
			else
			{
				// A member without the attribute is treated as a string type, not as an error.
				return AttributeType.String; //default attribute type
			}
		}

		/// <summary>
		/// Extracts the display name field
		/// </summary>
		/// <param name="value"></param>
		/// <param name="concreteAttributeType"></param>
		/// <returns></returns>
		public static string ExtractDisplayNameFrom(Enum value, Type concreteAttributeType)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());
			SupportedAttribute[] attribs =
				(SupportedAttribute[])fi.GetCustomAttributes(concreteAttributeType, false);
			if (attribs.Length > 0)
			{
				return attribs[0].DisplayName;
			}
			else
			{
				// Callers get null rather than a fallback display name for an unmarked member.
				return null;
			}
		}

		/// <summary>
		/// Extracts the editable field
		/// </summary>
		/// <param name="value"></param>
		/// <param name="concreteAttributeType"></param>
		/// <returns></returns>
		public static bool ExtractEditableFrom(Enum value, Type concreteAttributeType)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());
			SupportedAttribute[] attribs =
				(SupportedAttribute[])fi.GetCustomAttributes(concreteAttributeType, false);
			if (attribs.Length > 0)
			{
				return attribs[0].Editable;
			}
			else
			{
				// Unmarked members count as not editable.
				return false;
			}
		}

		/// <summary>
		/// Extracts the mapping possible field
		/// </summary>
		/// <param name="value"></param>
		/// <param name="concreteAttributeType"></param>
		/// <returns></returns>
		public static bool ExtractMappingPossibleFrom(Enum value, Type concreteAttributeType)
		{
			FieldInfo fi = value.GetType().GetField(value.ToString());
			SupportedAttribute[] attribs =
				(SupportedAttribute[])fi.GetCustomAttributes(concreteAttributeType, false);
			if (attribs.Length > 0)
			{
				return attribs[0].MappingPossible;
			}
			else
			{
				// Unmarked members count as not mappable.
				return false;
			}
		}
	}
}
