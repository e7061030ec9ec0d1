/*
 * Sample and manual checks for the XML value exchange. The class builds a mail-parameter document
 * or takes one given, runs TagToValueTransformer over it with fixed CSV tables, and passes it to
 * CommonAddValueToXmlTag, returning each resulting XML string for inspection.
 */
using System.Collections;

namespace Obrefen.CalveLor.WFCommon.XMLIndexedValueExchange
{
    /// <summary>
    /// Summary description for TransformTester.
    /// </summary>
    public class TransformTester
    {
        public string XMLString;
        /// <summary>
        /// If null is passed, then a default string will be used,
        /// otherwise just pass an xml string for the desired outcome.
        /// </summary>
        /// <param name="xml"></param>
        public TransformTester(string xml)
        {
            // The built-in document mixes placeholder forms: plain "$CSV1$", operation forms,
            // malformed ones, and non-CSV tokens such as "$CAT$" and "$CRANDOM$", which
            // VariableValueParser never accepts.
            if (xml == null)
            {
                XMLString = "<MailParams>";
                XMLString +=    "<SMTPServer>smtp.mail.example</SMTPServer>";
                XMLString +=    "<FromAddr>sender@mail.example</FromAddr>";
                XMLString +=    "<DestinationAddr>$CSV1$.$CSV12</DestinationAddr>";
                XMLString +=    "<Subject> Digipath Workflow $CAT$$CSV10$$CSV-$$CSV$$CSV1.LF(2)</Subject>";

                XMLString +=    "<IncludeInfo>";
                XMLString +=        "<IncJobId>1</IncJobId>";
                XMLString +=        "<IncJobName>1</IncJobName>";
                XMLString +=        "<IncJobStatus>1</IncJobStatus>";
                XMLString +=        "<IncJobSubmitDate>$CSV1$</IncJobSubmitDate>";
                XMLString +=        "<IncCustomerStatus>1</IncCustomerStatus>";
                XMLString +=        "<IncPreflightResults>1</IncPreflightResults>";
                XMLString +=    "</IncludeInfo>";

                // MID with one number fails parsing, so TestTagToValue leaves this placeholder as
                // written.
                XMLString +=    "<test>$CSV12.MID(3)$</test>";
                // With TestTagToValue's values, "$CSV1.LF(2)$" becomes "12", "$CSV2.LF(2)$"
                // becomes "6x", "$CSV1.RT(2)$" becomes "55" and "$CSV2.RT(2)$" becomes " 1".
                // "$CSV1.MID(15,5)$" starts past the end of "123455" and becomes empty, and
                // "$CSV1.LF(a)$" is left unchanged.
                XMLString +=    "<Message>Ms. Sample: \\r\\n $CSV1.LF(a)$Your job is done.$CSV2$ $CSV1-$$CSV100$$CSV14$-$CRANDOM$-$CSV12\\r\\nMake sure your first two: $CSV1.LF(2)$$CSV2.LF(2)$ are correct, and your last two: $CSV1.RT(2)$$CSV2.RT(2)$, and the middle $CSV1.MID(15,5)$  </Message>";
                XMLString += "</MailParams>";
            }
            else
            {
                XMLString = xml;
            }
        }

        public string TestTagToValue()
        {
            // Ten plain keys and no wildcard, so placeholders without an entry, such as "$CSV100$"
            // and "$CSV14$", stay in the output.
            KeyValuePair csv1 = new KeyValuePair("$CSV1$" , "123455" );
            KeyValuePair csv2 = new KeyValuePair("$CSV2$" , "6x9-books, 1" );
            KeyValuePair csv3 = new KeyValuePair("$CSV3$" , "\\\\fileserver.example\\Manifestfiles\\A4Pptest.rdo" );
            KeyValuePair csv4 = new KeyValuePair("$CSV4$" , "123456" );
            KeyValuePair csv5 = new KeyValuePair("$CSV5$" , "Title 1" );
            KeyValuePair csv6 = new KeyValuePair("$CSV6$" , "part -01" );
            KeyValuePair csv7 = new KeyValuePair("$CSV7$" , "1" );
            KeyValuePair csv8 = new KeyValuePair("$CSV8$" , " MAKE" );
            KeyValuePair csv9 = new KeyValuePair("$CSV9$" , "1,3-5,7" );
            KeyValuePair csv10 = new KeyValuePair("$CSV10$" , "11" );

            ArrayList listOfValue = new ArrayList();
            listOfValue.Add(csv1);
            listOfValue.Add(csv2);
            listOfValue.Add(csv3);
            listOfValue.Add(csv4);
            listOfValue.Add(csv5);
            listOfValue.Add(csv6);
            listOfValue.Add(csv7);
            listOfValue.Add(csv8);
            listOfValue.Add(csv9);
            listOfValue.Add(csv10);

            TagToValueTransformer transformer = new TagToValueTransformer(listOfValue,"");
            transformer.ApplyDefaultValue = false;
            string returnFactor = transformer.ApplyValuesTo(XMLString);
            return returnFactor;
        }

        public string TestValueToTag()
        {
            // CommonAddValueToXmlTag is given the document and "$CSV3$" and applied to the
            // DestinationAddr tag; its result is returned as is.
            CommonAddValueToXmlTag addValueToXml = new CommonAddValueToXmlTag(this.XMLString, "$CSV3$");

            string returnString = addValueToXml.ApplyTagTo("DestinationAddr");

            return returnString;
        }

        public string TestValueToTagNoAppend()
        {
            // Same call with "$CSV4$" and AppendToExisting turned off, for comparison with
            // TestValueToTag.
            CommonAddValueToXmlTag addValueToXml = new CommonAddValueToXmlTag(this.XMLString, "$CSV4$");
            addValueToXml.AppendToExisting = false;
            string returnString = addValueToXml.ApplyTagTo("DestinationAddr");

            return returnString;
        }

        public string TestTagToValueDefaultToWild()
        {
            KeyValuePair csv1 = new KeyValuePair("$CSV1$" , "recipient@mail.example" );
            KeyValuePair csv2 = new KeyValuePair("$CSV2$" , "ADDITIONALINFO" );
            KeyValuePair csv3 = new KeyValuePair("$CSV3$" , "" );
            KeyValuePair csv14 = new KeyValuePair("$CSV14$" , "XXX" );
            KeyValuePair csv8 = new KeyValuePair("$CSV8$" , "101000" );
            // The "$CSV*$" entry with an empty value is moved after the specific keys, so those
            // are filled first. Then every span still starting with "$CSV" up to the next "$" is
            // removed, including "$CSV12.MID(3)$". "$CSV3$" is blanked by its own empty value.
            KeyValuePair csvWild = new KeyValuePair("$CSV*$" , "" );

            ArrayList listOfValue = new ArrayList();
            listOfValue.Add(csv1);
            listOfValue.Add(csv2);
            listOfValue.Add(csv3);
            listOfValue.Add(csv14);
            listOfValue.Add(csv8);
            listOfValue.Add(csvWild);
            TagToValueTransformer transformer = new TagToValueTransformer(listOfValue,"");
            transformer.ApplyDefaultValue = true;
            string returnFactor = transformer.ApplyValuesTo(XMLString);
            return returnFactor;
        }
    }
}
