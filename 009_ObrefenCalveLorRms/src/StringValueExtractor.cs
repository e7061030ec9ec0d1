using System;
using System.Reflection;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// This file is an addition to the fundamental rms api's.
	/// 
	/// Description
	///This class represents fetching the StringValue from the enum
	/// </summary>
	public abstract class StringValueExtractor
	{
		/// <summary>
		/// Extracts the actual value for the enum
		/// from the enum's string value attribute
		/// </summary>
		/// <param name="value">The enum member</param>
		/// <returns></returns>
		public static string ExtractFrom(Enum value)
		{
			// ToString names the member only for a value defined by exactly one name; a combined
			// flags value or undefined number gives no matching field, fi is null and the next
			// call throws NullReferenceException.
			FieldInfo fi = value.GetType().GetField(
				value.ToString());
			StringValueAttribute[] attribs =
				(StringValueAttribute[])fi.GetCustomAttributes(
				typeof (StringValueAttribute), false);
			// A member without the attribute gives null rather than its own name.
			if (attribs.Length > 0)
			{
				return attribs[0].Value;
			}
			else
			{
				return null;
			}
		}
	}
}
