using System;

namespace Obrefen.CalveLor.Rms
{
	/// <summary>
	/// This file is an addition to the fundamental rms api's.
	/// 
	/// Description
	///Base Attribute to extend Strings etc. as attribute for enumeration
	/// </summary>
	[AttributeUsage(AttributeTargets.Property |
	AttributeTargets.Field | AttributeTargets.Parameter |
		AttributeTargets.ReturnValue)]
	public class StringValueAttribute : System.Attribute
	{
		private string _value;

		public StringValueAttribute(string value)
		{
			// Goes through the virtual setter, so a subclass override of Value also runs during
			// construction.
			Value = value;
		}

		public virtual string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
	}
}
