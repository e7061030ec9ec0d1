/*
 * Holds a watermark's font name, text and enabled flag as a serializable value; the two-argument
 * constructor leaves it disabled.
 */
using System;

namespace Obrefen.CalveLor.WFDBCommon
{
	[Serializable]	
	public struct CustomWatermark
	{
		public string		fontName;
		public string		text;
		public bool			enabled;

		public CustomWatermark(string font1, string text1)
		{
			fontName = font1;
			text = text1;
			enabled = false;
		}

		public CustomWatermark(string font1, string text1, bool enabled1)
		{
			fontName = font1;
			text = text1;
			enabled = enabled1;
		}
	}
}
