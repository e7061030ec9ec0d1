/*
 * Reads one XML reference node into plain properties. The constructor hands the node to ParseNode.
 * ParseNode takes the "handle" attribute into a nested Attributes object and the text of the
 * displayname, firstname, lastname and username child elements into string properties. Any missing
 * element, empty element or missing attribute leaves its property null.
 */
#region Using Directives
using System;
using System.Xml;
#endregion

namespace Obrefen.CalveLor.Rms.DS.Xml
{
	public class DSRefNode 
	{
		#region DSRefNDATTRIBUTES
		/// <summary>
		/// Keeps values that come from XML attributes apart from those that come from child
		/// elements. Only the handle is read.
		/// </summary>
		public class DSRefNodeAttributes
		{
			#region Ctors
			public DSRefNodeAttributes()
			{
			
			}
			#endregion
           
			#region Properties
			private string _handle;
			public string Handle 
			{
				get 
				{
					return _handle;
				}

				set 
				{
					_handle = value;
				}
			}			
			#endregion
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns the value of the node's first child. For a text element such as a username
		/// element containing "x", that is "x". It returns null when the node is absent or has no
		/// children.
		/// </summary>
		private string ExtractValueFromNode(XmlNode node)
		{
			string value = null;
			if (node != null && node.FirstChild != null)
			{
				value = node.FirstChild.Value.ToString();
			}
			return value;
		}

		/// <summary>
		/// Extracts the value from the 'attribute' argument attribute
		/// of the node 'node'.
		/// </summary>
		/// <returns>The value if the attribute is found. null otherwise.</returns>
		private string ExtractAttributeValueFromNode(XmlNode node, string attribute)
		{
			string value = null;
			if (node != null && node.Attributes != null)
			{
				XmlAttribute xnAttr;
                xnAttr = node.Attributes[attribute];
				if (xnAttr != null)
				{
					value = xnAttr.Value;
				}
			}
			return value;
		}

		/// <summary>
		/// Parse the node (dsrefnode) and extract the corresponding 
		/// values to local members
		/// </summary>
		private void ParseNode(XmlNode node)
		{
			// Attributes is created on demand, so it is non-null after parsing.
			if (Attributes == null)
			{
				Attributes = new DSRefNodeAttributes();
			}
			Attributes.Handle = ExtractAttributeValueFromNode(node, "handle");
			// Indexing the node here requires a non-null dsRefNode; only the attribute lookup
			// tolerates null.
			DisplayName = ExtractValueFromNode(node["displayname"]);
			FirstName = ExtractValueFromNode(node["firstname"]);
			LastName = ExtractValueFromNode(node["lastname"]);
			UserName = ExtractValueFromNode(node["username"]);
		}
		#endregion

		#region Ctors
		[CLSCompliant(false)]
		public DSRefNode(XmlNode dsRefNode)
		{
			ParseNode(dsRefNode);
		}
		#endregion
               
		#region Properties
		private DSRefNodeAttributes _attributes;
		public DSRefNodeAttributes Attributes 
		{
			get 
			{
				return _attributes;
			}

			set 
			{
				_attributes = value;
			}
		}

        private string _displayName;
		public string DisplayName 
		{
			get 
			{
				return _displayName;
			}

			set 
			{
				_displayName = value;
			}
		}

        private string _firstName;
		public string FirstName 
		{
			get 
			{
				return _firstName;
			}

			set 
			{
				_firstName = value;
			}
		}

        private string _lastName;
		public string LastName 
		{
			get 
			{
				return _lastName;
			}

			set 
			{
				_lastName = value;
			}
		}

        private string _userName;
		public string UserName 
		{
			get 
			{
				return _userName;
			}

			set 
			{
				_userName = value;
			}
		}
		#endregion
	}
}
