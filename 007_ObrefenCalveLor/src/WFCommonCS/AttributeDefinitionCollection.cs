using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace Obrefen.CalveLor.WFCommonCS
{
	/// <summary>
	/// Summary description for AttributeDefinitionCollection.
	/// </summary>
	public class AttributeDefinitionCollection : CollectionBase
	{
	
		public AttributeDefinitionCollection()
		{
		}

        public void Add(AttributeDefinition anAttributeDefinition)
        {
            // CollectionBase's default validation rejects a null entry with an
            // ArgumentNullException.
            List.Add(anAttributeDefinition);
        }

        public void Remove(int index)
         {
                // Check to see if there is anything 
                // at the supplied index.
                if (index > Count - 1 || index < 0)
                {
                    // An invalid index is reported to the user instead of thrown, and the list
                    // stays unchanged. Callers get no signal that nothing was removed.
                    MessageBox.Show("Index not valid!" );    
                }
                else
                {
                    List.RemoveAt(index);
                }
         }

          /// <summary>
          /// Unlike Remove, this has no range check, so an invalid index throws from the underlying
          /// list.
          /// </summary>
          public AttributeDefinition Item(int Index)
          {
              // The appropriate item is retrieved from the List object and
              // explicitly cast to the AttributeDefinition type, then returned to the 
              // caller.
              return (AttributeDefinition) List[Index];
          }

        /// <summary>
        /// This code serializes the ArrayList of Attribute definitions.  
        /// </summary>
        public string Serialize()
        {
            AttributeDescriptions myAttributeDescriptions = new AttributeDescriptions();
            string DocumentString = "";

            int i; 
            // Use the owner document of the current element to create Elements		
            XmlDocument myDoc = myAttributeDescriptions.CurrentElement.OwnerDocument;		

            for (i = 0; i <= (Count - 1); i++ )
            {
                AttributeDefinition anAttributeDefinition = Item(i);
                // The element is built from the current element's owner document, so it belongs to
                // the document it is appended into.
                XmlElement myNewElement = anAttributeDefinition.ToXMLNode(myDoc);
                myAttributeDescriptions.AppendToCurrent(myNewElement);
            }
            DocumentString = myAttributeDescriptions.GetAttributeDescriptionString();

            return (DocumentString);
        }
      
    }
}
