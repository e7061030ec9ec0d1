/*
 * Holds one attribute's key, name, value and optional MN string, and turns them into an
 * AttributeDescription XML element through AttributeDescriptions. Serialize builds that element in
 * a new document and returns its markup.
 */
using System;
using System.Xml;

namespace Obrefen.CalveLor.WFCommonCS
{
	/// <summary>
	/// Summary description for AttributeDefinition.
	/// </summary>
    [Serializable]
    public class AttributeDefinition
	{
		string		_key = "";
		string		_name = "";
		string		_value = "";
        string      _mnString = "";

		public AttributeDefinition()
		{
		}

		public AttributeDefinition( string key, string name, string val )
		{
			_key	= key;
			_name	= name;
			_value	= val;
		}

        public AttributeDefinition(string key, string name, string val, string mnString)
        {
            _key = key;
            _name = name;
            _value = val;
            _mnString = mnString;
        }

        public string Key
        {
            get { return _key; }
            set	{ _key = value; }
        }

        public string Name
        {
            get { return _name; }
            set	{ _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set	{ _value = value; }
        }

        public string MNstring
        {
            get { return _mnString; }
            set { _mnString = value; }
        }

        /// <summary>
        /// With a parent document the element is appended under that document's first child;
        /// without one it goes under the empty root of a fresh document. A non-empty MN string adds
        /// an MNString child after key, name and value, and a field set to null leaves out its
        /// element.
        /// </summary>
        public XmlElement ToXMLNode( XmlDocument parentXmlDocument )
		{
			XmlElement			newChild = null;
			XmlDocument			doc = null;
			AttributeDescriptions	setAttr = null;

			if( parentXmlDocument != null )
			{
				setAttr = new AttributeDescriptions( parentXmlDocument );
			}
			else
			{
				setAttr = new AttributeDescriptions();
			}

			doc = setAttr.CurrentElement.OwnerDocument;
            // first attribute
            if (_mnString != "")
            {
                XmlElement tempChild = doc.CreateElement("MNString");
                tempChild.InnerText = _mnString;

                newChild = setAttr.AppendToCurrent(_key, _name, _value, tempChild);
            }
            else
            {
                newChild = setAttr.AppendToCurrent(_key, _name, _value);
            }

			return(newChild);
		}

        private XmlElement ToXMLNode()
		{
			return this.ToXMLNode( null );
		}

		public string Serialize()
		{
			string		retString = "";
			
			// Only the new element's markup is returned, such as
			// <AttributeDescription><key>k</key><name>n</name><value>v</value></AttributeDescription>,
			// not the root around it.
			XmlElement		tempElement = ToXMLNode();
			retString = tempElement.OuterXml;
			return retString;
		}

	}

}
