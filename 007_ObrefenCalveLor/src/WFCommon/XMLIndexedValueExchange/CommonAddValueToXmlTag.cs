using System.Xml;

namespace Obrefen.CalveLor.WFCommon.XMLIndexedValueExchange
{
	/// <summary>
	/// Takes a value and appends it to the value of each tag in the XML
	/// </summary>
	public class CommonAddValueToXmlTag
	{
		private string _valueToApply;
		private string _xmlToChange;
		private XmlDocument _xmlDoc;
		private bool _appendToExisting=true;
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public CommonAddValueToXmlTag()
		{
			_valueToApply = "";
			_xmlToChange = "";
			_xmlDoc = null;
		}

		public CommonAddValueToXmlTag(string xmlToChange, string valueToApply)
		{
			_xmlToChange = xmlToChange;
			_valueToApply = valueToApply;
			_xmlDoc = new XmlDocument();
			// With no resolver, external resources referenced by the input are not fetched while
			// parsing.
			_xmlDoc.XmlResolver = null;
			_xmlDoc.LoadXml(xmlToChange);
		}

		/// <summary>
		/// Sets whether or not the value being passed will be appended to the existing tags current data
		/// </summary>
		public bool AppendToExisting
		{
			set
			{
				_appendToExisting = value;
			}

			get
			{
				return _appendToExisting;
			}
		}
		/// <summary>
		/// Only 1 turns appending on; any other value, such as 0, 2 or -1, turns it off.
		/// </summary>
		public void SetAppendToExisting(int valToSet)
		{
			_appendToExisting = valToSet==1 ? true : false;
		}

		/// <summary>
		/// Returns the new XML string
		/// </summary>
		/// <returns></returns>
		public string GetChangedXMLString()
		{
			if (_xmlDoc != null) 
			{
				return _xmlDoc.OuterXml;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Adds the value being passed in and adds it to the current tag value
		/// </summary>
		public string ApplyTagTo(string searchTag)
		{
			// Matches every element with this name at any depth. Setting InnerText replaces child
			// elements too: "<a><b>x</b></a>" with "y" appended becomes "<a>xy</a>".
			string retXmlString="";
			XmlNodeList nodes = _xmlDoc.GetElementsByTagName(searchTag);  
			foreach (XmlNode node in nodes)  
			{
				string tagValue = node.InnerText;
				if (!_appendToExisting ) 
				{
					tagValue = "";
				}
				string newTagValue = string.Format("{0}{1}", tagValue,_valueToApply);
				node.InnerText = newTagValue;
			}
			retXmlString = _xmlDoc.OuterXml;
			return retXmlString;
		}

		/// <summary>
		/// Individually affects each tag in the list
		/// </summary>
		/// <param name="searchTags"></param>
		/// <returns></returns>
		public string ApplyTagTo(string [] searchTags)  
		{
			foreach (string searchTag in searchTags)
			{
				ApplyTagTo(searchTag);
			}
			return _xmlDoc.OuterXml;
		}
	}
}
