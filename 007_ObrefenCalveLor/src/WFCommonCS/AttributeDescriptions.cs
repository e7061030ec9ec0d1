/*
 * Builds XML made of AttributeDescription elements, each with optional key, name and value
 * children, and turns such XML into text. Each instance wraps one document, and CurrentElement
 * marks where AppendToCurrent attaches new elements, starting at the root. Begin creates an
 * element that is not yet attached, End adds a child to it, and AppendToCurrent does both before
 * attaching the result.
 */
using System.Xml;

namespace Obrefen.CalveLor.WFCommonCS
{
	/// <summary>
	/// Summary description for AttributeDescriptions.
	/// </summary>
	public class AttributeDescriptions
	{
		XmlDocument		doc;
		XmlElement		m_ele;
		XmlElement		currentElement;

		/// <summary>
		/// The root is itself an AttributeDescription with no children, because Begin adds nothing
		/// for null arguments.
		/// </summary>
		public AttributeDescriptions()
		{
			doc = new XmlDocument();
			m_ele = this.Begin( null, null, null );
			doc.AppendChild( m_ele );
			currentElement = m_ele;
		}

		public AttributeDescriptions( XmlDocument document )
		{
			doc = document;
			// The cast throws InvalidCastException when the document's first child is not an
			// element, for example an XML declaration or a comment.
			m_ele = (XmlElement)doc.FirstChild;
			currentElement = m_ele;

        }

		public XmlElement GetRootElement()
		{
			return m_ele;
		}

		public XmlElement CurrentElement
		{
			get { return currentElement; }
			set { currentElement = value; }
		}

		public	XmlElement	AppendToCurrent( string keyString, string nameString, string valueString, XmlElement child )
		{
			XmlElement	ele;
			ele = Begin( keyString, nameString, valueString );
			
			if( child != null )
			{
				End( ele, child );
			}
			currentElement.AppendChild( ele );
			return ele;
		}

		public	XmlElement	AppendToCurrent(XmlElement node)
		{
			currentElement.AppendChild(node);
			return node;
		}
		
		public	XmlElement	AppendToCurrent( string keyString, string nameString, string valueString )
		{
			return AppendToCurrent( keyString, nameString, valueString, null );
		}

		/// <summary>
		/// The element belongs to this document but stays unattached until it is passed to
		/// AppendToCurrent(XmlElement).
		/// </summary>
		public XmlElement CreateElement(string keyString, string nameString, string valueString)
		{
			return Begin(keyString, nameString, valueString);
		}

		public	XmlElement	Begin( string keyString, string nameString, string valueString )
		{
			XmlElement	ele;
			XmlElement	child;
			XmlText		txt;
			
			// Only null leaves out a child; an empty string still produces an empty key, name or
			// value element.
			ele = doc.CreateElement( "", "AttributeDescription", "" );

			if( keyString != null )
			{
				child = doc.CreateElement( "", "key", "" );
				txt = doc.CreateTextNode( keyString );
				child.AppendChild( txt );
				ele.AppendChild( child );
			}

			if( nameString != null )
			{
				child = doc.CreateElement( "", "name", "" );
				txt = doc.CreateTextNode( nameString );
				child.AppendChild( txt );
				ele.AppendChild( child );
			}

			if( valueString != null )
			{
				child = doc.CreateElement( "", "value", "" );
				txt = doc.CreateTextNode( valueString );
				child.AppendChild( txt );
				ele.AppendChild( child );
			}
			
			return ele;
		}

		public	void	End( XmlElement ele, XmlElement child )
		{
			ele.AppendChild( child );
		}

		public string	GetAttributeDescriptionString()
		{
			return doc.OuterXml;
		}


		/// <summary>
		/// Expects a root AttributeDescription whose children each hold key, name and value; if one
		/// is missing, SelectSingleNode returns null and the next access throws. For a child with
		/// name Color and value Red, the loop adds a line Color:       Red and then a line Color,
		/// each after a newline. InnerXml keeps markup escaped, so &amp; shows as &amp;amp;.
		/// </summary>
		public static string	FormatAttributeDescritions( string xmlString )
		{
			string		retString = "";
			string		nameString;
			string		valueString;

			XmlDocument	doc = new XmlDocument();
			doc.XmlResolver = null;
			
			doc.LoadXml( xmlString );

			XmlNode		node = doc.SelectSingleNode( "AttributeDescription" );
			foreach( XmlNode childNode in node )
			{
				string	keyString = childNode.SelectSingleNode( "key" ).InnerXml;
				nameString = childNode.SelectSingleNode( "name" ).InnerXml;
				valueString = childNode.SelectSingleNode( "value" ).InnerXml;
				
                // Adding name to display to give more information
                if (nameString != null && nameString != "")
                {
                    retString = retString + "\n" + nameString + ":       " + valueString;
                }
                else
                {
                    retString = retString + "\n" + valueString;
                }
                                    
				// get the name from the XmlElement
				retString = retString + "\n" + childNode.SelectSingleNode( "name" ).InnerXml;
			}
			
			return retString;
		}

	}
	
}
