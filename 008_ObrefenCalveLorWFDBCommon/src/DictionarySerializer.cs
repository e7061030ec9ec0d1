/*
 * Converts a non-generic dictionary to and from XML text, writing each entry as an item that holds
 * its value's type name, its key and its value, all as strings. HashtableToString and
 * StringToHashtable drive XmlSerializer, which calls WriteXml and ReadXml here. Reading rebuilds
 * each value from its stored type name, while keys come back as strings.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Obrefen.CalveLor.WFDBCommon
{
	public class DictionarySerializer : IXmlSerializable
	{
		private const string NS = "http://xml.example/serialization";
		public System.Collections.IDictionary dictionary;

		public DictionarySerializer()
		{
            dictionary = new System.Collections.Hashtable();
		}

		public DictionarySerializer(System.Collections.IDictionary dictionary)
		{
			this.dictionary = dictionary;
		}

		/// <summary>
		/// Keys and values go out through ToString, so a value comes back only if
		/// Convert.ChangeType can turn that text into the recorded type.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter w)
		{
			w.WriteStartElement("dictionary", NS);
			foreach (object key in dictionary.Keys) 
			{
				object value = dictionary[key];
				w.WriteStartElement("item");
				w.WriteElementString("type", value.GetType().ToString());
				w.WriteElementString("key", key.ToString());  
				w.WriteElementString("value", value.ToString());
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		public void ReadXml(System.Xml.XmlReader r)
		{
			// This first Read moves past the wrapper element the serializer left the reader on, so
			// the inner dictionary element can be read next.
			r.Read();
			r.ReadStartElement("dictionary");
			while (r.NodeType != System.Xml.XmlNodeType.EndElement) 
			{
				r.ReadStartElement("item");
				string typeName = r.ReadElementString("type");
				string key = r.ReadElementString("key");
				string value = r.ReadElementString("value");
				r.ReadEndElement();
				r.MoveToContent();
				// For example, an Int32 value 3 was written with type System.Int32 and text "3";
				// ChangeType restores the integer 3, but an integer key 5 comes back as the string
				// "5".
				object valueObject = Convert.ChangeType(value, Type.GetType(typeName));
				dictionary.Add(key, valueObject);
			}
		}

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}
		
		public static string HashtableToString(System.Collections.Hashtable ht)
		{
			DictionarySerializer ds = new DictionarySerializer(ht);
			StringWriter sw = new StringWriter();
			XmlSerializer xs = new XmlSerializer(typeof(DictionarySerializer));
			xs.Serialize(sw, ds);
			return sw.ToString();
		}
		
		public static System.Collections.Hashtable StringToHashtable(string xml)
		{
			//create XmlSerializer
			XmlSerializer xs = new XmlSerializer(typeof(DictionarySerializer));
			//create StringReader
			StringReader sr = new StringReader(xml);
			//pass StringReader object to Deserializer to read serialized data
			DictionarySerializer ds = (DictionarySerializer)xs.Deserialize(sr);

			// The parameterless constructor the serializer uses creates a Hashtable, so this cast
			// returns the filled table.
			return ds.dictionary as System.Collections.Hashtable;
		}
	}
}
