/*
 * Replaces placeholders such as "$CSV1$" inside XML text with values, taken either from a table of
 * key/value pairs or from one lookup string and a default value. ApplyValuesTo loads the XML.
 * FindNodesMatchingValue and FindMatchingNodes then walk the node tree and collect the parent of
 * each text whose value contains a searched key. ReplaceTagForValue rewrites each collected node's
 * inner text once per table key in table order, or once with the lookup string when there is no
 * table. Keys containing '*' match any span between the parts before and after the star; other
 * keys go through VariableValueParser, which also accepts operation forms such as "$CSV1.LF(2)$"
 * and cuts the value left, right or from the middle. The JobStepInfo overloads run the same
 * transform on step configurations and keep a CDATA wrapper when one was there, while
 * LookUpStringDefinition builds placeholder strings between start tags.
 */
using System;
using System.Collections;
using System.Xml;

using Obrefen.CalveLor.WFDBCommon;

namespace Obrefen.CalveLor.WFCommon.XMLIndexedValueExchange
{
    /// <summary>
    /// Summary description for TagToValueTransformer.
    /// </summary>
    public class TagToValueTransformer
    {
        /// <summary>
        /// Entries in replacement order: every key without '*' comes before every key with one,
        /// each group in the caller's order. It is null when the transformer is built from a lookup
        /// string or from a null or empty list.
        /// </summary>
        private ArrayList _valueTable;
        /// <summary>
        /// Single placeholder searched in default-value mode. The table constructors set it to "",
        /// which makes every table key the search list instead.
        /// </summary>
        private string _lookupString;
        /// <summary>
        /// Text put in place of _lookupString matches when no table exists.
        /// </summary>
        private string _defaultValue = "";
        
        /// <summary>
        /// This flag allows the default value to be applied even if a value in the table exists.
        /// </summary>
        private bool _applyDefaultValue;
        

        /// <summary>
        /// Constructor uses a seed lookup value.
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <param name="lookUpString"></param>
        public TagToValueTransformer(string defaultValue, string lookUpString)
        {
            // No table is built, so ApplyValuesTo searches only lookUpString and replaces each
            // match with defaultValue.
            _defaultValue = defaultValue;
            _applyDefaultValue = true;
            _lookupString = lookUpString;
        }
        
        /// <summary>
        /// Allows you to assign a list of values point to actual values.
        /// </summary>
        /// <param name="listOfValues"></param>
        public TagToValueTransformer(ArrayList listOfValues)
        {
            // The flag is off and no default is set, so only table entries are ever written. An
            // empty list leaves _valueTable null, and ApplyValuesTo then changes nothing.
            _lookupString = "";
            _applyDefaultValue = false;
            _valueTable = AssignValues(listOfValues);
        }
        
        /// <summary>
        /// Assigns a default value but allows values defined in the ArrayList be applied.
        /// </summary>
        /// <param name="listOfValues"></param>
        /// <param name="defaultValue"></param>
        public TagToValueTransformer(ArrayList listOfValues, string defaultValue)
        {
            // ApplyValuesTo reads defaultValue only while _valueTable is null, which here happens
            // just for a null or empty list; even then the empty lookup string matches no node.
            _defaultValue = defaultValue;
            _lookupString = "";
            _valueTable = AssignValues(listOfValues);
            _applyDefaultValue = true;
        }

        /// <summary>
        /// This function sorts the values such that the wildcard types are put at the end.
        /// </summary>
        /// <param name="listOfKeyValuePairs"></param>
        /// <returns></returns>
        private ArrayList AssignValues(ArrayList listOfKeyValuePairs)
        {
            // A null list gives a null table, and so does an empty one, because returnFactor is
            // only created when there are entries.
            if (listOfKeyValuePairs == null)
            {
                return null;
            }
            ArrayList returnFactor = null;
            if (listOfKeyValuePairs != null && listOfKeyValuePairs.Count > 0)
            {
                // lastNonWild counts the non-wildcard keys placed so far, so each is inserted just
                // ahead of the wildcard block. Example: [A*, B, C*, D] becomes [A*], then [B, A*],
                // then [B, A*, C*], then [B, D, A*, C*]. Because ApplyValuesTo replaces in this
                // order, "$CSV1$" is filled before a "$CSV*$" entry can erase it.
                int lastNonWild = 0;
                returnFactor = new ArrayList();
                for (int i = 0; i < listOfKeyValuePairs.Count; i++)
                {
                    KeyValuePair tempVal = listOfKeyValuePairs[i] as KeyValuePair;
                    // WildCards are defined with '*'
                    if (HasWild(tempVal.Key))
                    {
                        returnFactor.Add(tempVal);
                    }
                    else
                    {
                        returnFactor.Insert(lastNonWild++, tempVal);
                    }
                }
            }
            return returnFactor;
        }

        /// <summary>
        /// ApplyValuesTo reads this only when no table exists. With it off, matches are found but
        /// nothing is replaced, and the XML comes back only reserialized.
        /// </summary>
        public bool ApplyDefaultValue
        {
            get
            {
                return _applyDefaultValue;
            }
            set
            {
                _applyDefaultValue = value;
                return;
            }
        }
        /// <summary>
        /// Empty whenever a table constructor was used.
        /// </summary>
        public string CurrentLookUpString
        {
            get
            {
                return _lookupString;
            }
        }
        
        /// <summary>
        /// This routine is singular. Either the lookup string is blank, and all the values are used,
        /// or the lookup string is specific.
        /// </summary>
        /// <returns></returns>
        private ArrayList GetListOfValuesToLookUp()
        {
            ArrayList returnFactor = null;
            // Table mode searches every key; otherwise the single lookup string is searched. With
            // neither a table nor a lookup string the list holds just "", which FindMatchingNodes
            // never matches.
            if (_lookupString == "" && _valueTable != null)
            {
                returnFactor = new ArrayList();
                for (int i = 0; i < _valueTable.Count; i++)
                {
                   KeyValuePair value =  (KeyValuePair)_valueTable[i];
                   returnFactor.Add(value.Key);
                }
            }
            else
            {
                returnFactor = new ArrayList();
                returnFactor.Add(_lookupString);
            }

            return returnFactor;
        }

        /// <summary>
        /// Finds the specific wildcard string that denotes a CSV value.
        /// </summary>
        /// <param name="currentString"></param>
        /// <returns></returns>
        private bool HasWild(string currentString)
        {
            // A '*' anywhere makes the key a wildcard; callers split the key at its first '*'.
            if (currentString.IndexOf('*') >= 0)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// This routine recursively searches for PCDATA tags that conatin the lookup string.
        /// This routine returns the parent node since the parent nodes value is replaceable
        /// by our value.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private ArrayList FindMatchingNodes(XmlNode parent)
        {
            if (parent == null)
            {
                return null;
            }

            ArrayList returnFactor = new ArrayList();
            // Element nodes have a null Value, so only nodes carrying text, such as text and CDATA
            // nodes, are tested, and elements are just descended into.
            string xmlValue = parent.Value;
            if (xmlValue != null)
            {
                // The list has one entry per key of the _valueTable, or only the
                // lookup string when one is set.
                ArrayList lookUpList = GetListOfValuesToLookUp();
                
                for (int i = 0; i < lookUpList.Count; i++)
                {
                    string lookUp = lookUpList[i] as String;
                    if (HasWild(lookUp))
                    {
                        // Only the part before the star is searched: "$CSV*$" matches any value
                        // containing "$CSV", whatever follows.
                        int indexOfWild = lookUp.IndexOf('*');
                        lookUp = lookUp.Substring(0, indexOfWild);
                        if (xmlValue.IndexOf(lookUp) >= 0)
                        {
                            // The match records the node's parent, whose InnerText
                            // ReplaceTagForValue rewrites. This check covers only one call, so an
                            // element with several matching text children can appear more than
                            // once in the final list.
                            if (returnFactor.Contains(parent.ParentNode) == false)
                            {
                                returnFactor.Add(parent.ParentNode);
                            }
                        }
                    }
                    else
                    {
                        // Keys that VariableValueParser rejects, such as ones whose token does not
                        // start with "CSV", are never searched.
                        VariableValueParser valueParser = new VariableValueParser(lookUp);
                        if (valueParser.IsValidString)
                        {
                            // For "$CSV1$" this builds "$CSV1.", so the text also matches on
                            // operation forms like "$CSV1.LF(2)$".
                            string tempLookUp = string.Format("{0}{1}.", valueParser.Sentinel,  valueParser.Token);
                            if (xmlValue.IndexOf(lookUp) >= 0 || xmlValue.IndexOf(tempLookUp) >= 0)
                            {
                                if (returnFactor.Contains(parent.ParentNode) == false)
                                {
                                    returnFactor.Add(parent.ParentNode);
                                }
                            }
                        }
                    }
                }
            }

            // Attributes are not in ChildNodes, so attribute values are never searched.
            if (parent.HasChildNodes)
            {
                for (int i = 0; i < parent.ChildNodes.Count; i++)
                {
                    XmlNode child = parent.ChildNodes[i];
                    ArrayList childFound = FindMatchingNodes(child);
                    if (childFound != null && childFound.Count > 0)
                    {
                        returnFactor.AddRange(childFound);
                    }
                }
            }

            return returnFactor;
        }

        /// <summary>
        /// Recursively searches through the entire document.
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private ArrayList FindNodesMatchingValue(XmlDocument xmlDoc)
        {
            if (xmlDoc.HasChildNodes == false)
            {
                return null;
            }

            ArrayList returnFactor = new ArrayList();
            // Each top-level node, such as an XML declaration and the root element, is walked in
            // turn, and the results are concatenated in document order.
            for (int i = 0; i < xmlDoc.ChildNodes.Count; i++)
            {
                XmlNode tempNode = xmlDoc.ChildNodes[i];
                ArrayList found = FindMatchingNodes(tempNode);
                if (found != null && found.Count > 0)
                {
                    returnFactor.AddRange(found);
                }
            }

            return returnFactor;
        }

        /// <summary>
        /// This function needs to determine whether the value being sought is identified
        /// by a wildcard or by the full value.
        /// </summary>
        /// <param name="xmlNodeToChange"></param>
        /// <param name="key"></param>
        /// <param name="newValue"></param>
        private void ReplaceTagForValue(XmlNode xmlNodeToChange, string key, string newValue)
        {
            string lookUp = key;
            // InnerText joins the text of all descendants, so search and replacement see the
            // node's whole text at once.
            string currentInnerText = xmlNodeToChange.InnerText;
            if (HasWild(lookUp))
            {
                int indexOfWild = lookUp.IndexOf('*');
                // endOfKey is the part before the star and beginOfKey the part after it; every
                // span from an endOfKey occurrence to the next beginOfKey is one placeholder.
                string endOfKey = lookUp.Substring(0, indexOfWild);
                while (currentInnerText.IndexOf(endOfKey) >= 0)
                {
                    string beginOfKey = lookUp.Substring(indexOfWild + 1);
                    int beginOfKeyLocation = currentInnerText.IndexOf(endOfKey);
                    // The suffix search starts at the prefix's last character. Example with key
                    // "$CSV*$" and text "x $CSV99$ y": the prefix is at 2, "$" searched from 5 is
                    // found at 8, and the length is 8+1-2 = 7, so "$CSV99$" is cut out.
                    int endOfKeyLocation = currentInnerText.IndexOf(beginOfKey, beginOfKeyLocation + endOfKey.Length - 1);
                    // A missing suffix after the prefix gives -1, which ends the loop and leaves
                    // the rest of the text as it is.
                    if (endOfKeyLocation <= beginOfKeyLocation)
                    {
                        break;
                    }
                    int lengthOfKey = endOfKeyLocation + beginOfKey.Length - beginOfKeyLocation;
                    string oldKey = currentInnerText.Substring(beginOfKeyLocation, lengthOfKey);

                    // Replace removes every copy of this span at once; the loop then looks for the
                    // next span that starts with the prefix.
                    currentInnerText = currentInnerText.Replace(oldKey, newValue);
                }
            }
            else
            {
                string keyValue = lookUp;
                VariableValueParser valueParser = new VariableValueParser(keyValue);

                if (valueParser.IsValidString)
                {
                    // Both the plain key and its operation form are searched, for example "$CSV1$"
                    // and "$CSV1.".
                    string tempKey = string.Format("{0}{1}.", valueParser.Sentinel,  valueParser.Token);
                    int startAt = 0;
                    while (startAt < currentInnerText.Length && 
                        (currentInnerText.IndexOf(keyValue, startAt) >= 0 || currentInnerText.IndexOf(tempKey,startAt) >= 0))
                    {
                        int foundAt = -1;
                        foundAt = currentInnerText.IndexOf(keyValue,startAt);
                        // The earlier of the full key and its operation form is taken first.
                        int operationAt = currentInnerText.IndexOf(tempKey,startAt);
                        if (foundAt == -1 || (operationAt >= 0 && operationAt < foundAt))
                        {
                            foundAt = operationAt;
                        }
                        // The placeholder ends at the next sentinel. For "$CSV1.LF(2)$" found at
                        // 11 this is its closing "$" at 22, giving a 12-character oldKey. With no
                        // later sentinel the loop ends.
                        int endAt = currentInnerText.IndexOf(valueParser.Sentinel, foundAt + 1);
                        if (endAt <= foundAt)
                        {
                            break;
                        }
                        // Setting startAt here lets an invalid placeholder such as "$CSV1.LF(a)$"
                        // be stepped over unchanged; a valid one moves startAt again below.
                        startAt = endAt;
                        int length = endAt - foundAt + 1;

                        string oldKey = currentInnerText.Substring(foundAt, length);

                        string tempValue = newValue;
                        VariableValueParser valueKeyParser = new VariableValueParser(oldKey);
                        // oldKey is reparsed to read its own operation, so LF(2) turns "123455"
                        // into "12" before that result replaces every copy of "$CSV1.LF(2)$".
                        if (valueKeyParser.IsValidString)
                        {
                            if (valueKeyParser.HasOperation)
                            {
                                tempValue = valueKeyParser.ApplyTokenFunctionTo(newValue);
                            }
                            currentInnerText = currentInnerText.Replace(oldKey, tempValue);
                            // The search resumes just after the inserted value, so text that came
                            // from the value is not scanned again; for example, "12" inserted at
                            // 11 resumes the search at 13.
                            startAt = foundAt + tempValue.Length;
                        }
                    }
                }
            }
            // Assigning InnerText on an element replaces all of its child nodes with one text
            // node, so child elements under a matched node do not survive.
            xmlNodeToChange.InnerText = currentInnerText;
        }

        public string ApplyValuesTo(string xmlString)
        {
            string returnFactor = "";
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the input are not fetched while
            // loading.
            doc.XmlResolver = null;
            // Malformed XML makes LoadXml throw XmlException, which passes to the caller.
            doc.LoadXml(xmlString);
            // Null comes back only when the document has no children; the loop condition treats
            // that as no matches.
            ArrayList foundNodes = FindNodesMatchingValue(doc);
            int i = 0;
            while (foundNodes != null && i < foundNodes.Count)
            {
                XmlNode parent = (XmlNode)foundNodes[i++];
                // In default mode each match of the lookup string becomes the default value. In
                // table mode neither _defaultValue nor the flag is read, so blanking leftover
                // placeholders needs a wildcard entry with an empty value.
                if (this._valueTable == null && _applyDefaultValue)
                {
                    ReplaceTagForValue(parent, _lookupString,  _defaultValue);
                }
                else if (this._valueTable != null)
                {
                    // Every key is tried on every collected node in the order AssignValues set; a
                    // key whose text is absent from that node changes nothing.
                    for (int j = 0; j < _valueTable.Count; j++)
                    {
                        KeyValuePair values = (KeyValuePair)_valueTable[j];
                        ReplaceTagForValue(parent, values.Key,  values.Value);
                    }
                }
            }
            // OuterXml reserializes the whole document, so formatting may differ from the input
            // even where nothing was replaced.
            returnFactor = doc.OuterXml;
            return returnFactor;
        }

        public JobStepInfo ApplyValuesTo(JobStepInfo jobStepInfo)
        {
            JobStepInfo jsi = jobStepInfo;
            string sc = jobStepInfo.stepConfiguration;

            bool hasCDATA = false;
            // A CDATA opener anywhere means the result is wrapped again.
            if (sc.IndexOf("<![CDATA[") >= 0)
            {
                hasCDATA = true;
            }

            // Every CDATA opener and closer is stripped, so the string overload parses what was
            // inside as ordinary XML.
            sc = sc.Replace("<![CDATA[", "");
            sc = sc.Replace("]]>", "");
            string newSC = ApplyValuesTo(sc);
                
            if (hasCDATA)
            {
                // One wrapper goes around the whole result, even if the input held several CDATA
                // sections. Example: "<![CDATA[<a>$CSV1$</a>]]>" with "$CSV1$" set to "123455"
                // becomes "<![CDATA[<a>123455</a>]]>".
                jsi.stepConfiguration = "<![CDATA[" + newSC + "]]>";
            } 
            else
            {
                jsi.stepConfiguration = newSC;
            }

            return jsi;
        }

        /// <summary>
        /// Each step is transformed in array order, and the results are copied into a new array of
        /// the same length.
        /// </summary>
        public JobStepInfo[] ApplyValuesTo(JobStepInfo[] jobStepInfoList)
        {
            ArrayList returnVal = new ArrayList();
            for (int i = 0; i < jobStepInfoList.Length; i++)
            {
                JobStepInfo jobStepInfo = jobStepInfoList[i];
                
                JobStepInfo jsi = ApplyValuesTo(jobStepInfo);
                returnVal.Add(jsi);
            }
            JobStepInfo[] jobStepInfoListFinal = returnVal.ToArray(typeof(JobStepInfo)) as JobStepInfo[];
            return jobStepInfoListFinal;
        }
    }

    /// <summary>
    /// Key is the placeholder as written in the XML, such as "$CSV1$" or "$CSV*$", and Value is its
    /// replacement text.
    /// </summary>
    public class KeyValuePair
    {
        public string Key;
        public string Value;

        public KeyValuePair(string key, string kValue)
        {
            Key = key;
            Value = kValue;
        }
    }

    /// <summary>
    /// Builds a placeholder as startTag + value + startTag; for example, "##" + "CSV3" + "##" gives
    /// "##CSV3##". The value is either fixed, a numbered range, or stepped through a key list.
    /// </summary>
    public class LookUpStringDefinition
    {
        public const string StandardStartTag = "##";
        /// <summary>
        /// Range mode: the value is src followed by a number starting at min. Example: src "CSV",
        /// min 1 and max 3 give the current value "CSV1", then GetNextLookUpValue returns "CSV2",
        /// "CSV3", "CSV3".
        /// </summary>
        public LookUpStringDefinition(string start, string src, int min, int max)
        {
            startTag = start;
            minValue = min;
            maxValue = max;
            curValue = minValue;
            source = src;
            KeyList = null;
        }

        /// <summary>
        /// Fixed mode: min and max of -1 make both the current and next value plain src.
        /// </summary>
        public LookUpStringDefinition(string start, string src)
        {
            startTag = start;
            minValue = -1;
            maxValue = -1;
            curValue = minValue;
            source = src;
            KeyList = null;
        }

        /// <summary>
        /// List mode starts at keys[0], so keys needs at least one entry.
        /// </summary>
        public LookUpStringDefinition(string start, string[] keys)
        {
            startTag = start;
            minValue= -1;
            maxValue = -1;
            curValue = minValue;
            KeyList = keys;
            source = keys[0];
            currentIndex = 0;
        }

        /// <summary>
        /// Checks the current source for '*'. Once containsWild is set it stays true, even if a
        /// later key has no '*'.
        /// </summary>
        public bool HasWild
        {
            get
            {
                if (source.LastIndexOf('*') != -1)
                {
                    containsWild = true;
                }
                return containsWild;
            }
        }

        private string startTag;
        private string source;
        private int minValue = -1;
        private int maxValue = -1;
        private int curValue = -1;

        private string[] KeyList;
        private int currentIndex = -1;

        private bool containsWild;

        /// <summary>
        /// Either bound at -1 means no range: a fixed source is returned as is, and a key list
        /// advances one entry per call and then keeps returning its last key. Example: keys {"A",
        /// "B"} give "B", then "B".
        /// </summary>
        public string GetNextLookUpValue()
        {
            if(minValue == -1 || maxValue == -1)
            {
                if (KeyList == null)
                {
                    return source;
                }
                else
                {
                    if (currentIndex >= KeyList.Length - 1)
                    {
                        return source;
                    }
                    else
                    {
                        currentIndex++;
                        source = KeyList[currentIndex];
                        return source;
                    }
                }
            }
            // The number rises until it reaches maxValue and then repeats; the first call already
            // returns min + 1.
            if (curValue < maxValue)
            {
                curValue = curValue + 1;
            }
            return source + curValue.ToString();
        }

        /// <summary>
        /// A number is appended only when curValue is 0 or more, so a range starting at 0 gives
        /// "CSV0", while fixed and list modes, at -1, give source alone.
        /// </summary>
        public string CurrentLookUpValue
        {
            get
            {
                if (curValue > -1)
                {
                    return source + curValue;
                }
                else
                {
                    return source;
                }
                
            }
        }

        public string CurrentLookUpString
        {
            get
            {
                return startTag + CurrentLookUpValue + startTag;
            }
        }
    }

    /// <summary>
    /// Parses a placeholder such as "$CSV1$" or "$CSV1.MID(2,3)$". The first character is the
    /// sentinel, the text up to the first '.' is the token, and an optional LF(n), RT(n) or
    /// MID(begin,length) after it is applied to values by ApplyTokenFunctionTo.
    /// </summary>
    public class VariableValueParser
    {
        private bool _hasOperation;
        /// <summary>
        /// Holds one count for LF and RT, and two or more numbers for MID, of which MID uses the
        /// first two.
        /// </summary>
        private int[] _arguments;
        private bool _isValidString;
        private string _valueToParse = "";
        private string _token = "";
        private string _sentinel = "";
        private string _operator = "";

        /// <summary>
        /// Parsing happens here; the results are read through the properties.
        /// </summary>
        public VariableValueParser(string valueToParse)
        {
            _valueToParse = valueToParse;
            Parse();
        }

        /// <summary>
        /// Clears every result so that ContainsValidVariableValue can reparse without keeping state
        /// from the constructor's parse.
        /// </summary>
        private void ResetValues()
        {
            _valueToParse = "";
            _token = "";
            _sentinel = "";
            _hasOperation = false;
            _operator = "";
            _arguments = null;
            _isValidString = false;
        }


        public bool IsValidString
        {
            get
            {
                return _isValidString;
            }
        }

        public string Sentinel
        {
            get
            {
                return _sentinel;
            }
        }
                
        public string Token
        {
            get
            {
                return _token;
            }
        }

        public bool HasOperation
        {
            get
            {
                return _hasOperation;
            }
        }

        /// <summary>
        /// Valid only when the token begins with "CSV": "$CSV12$" gives token "CSV12" and is valid,
        /// while "$CAT$" gives "CAT" and is not.
        /// </summary>
        private bool CheckToken()
        {
            _isValidString = false;
            if (_token.StartsWith("CSV"))
            {
                _token.Replace("CSV","");
                _isValidString = true;
            }
            return _isValidString;
        }


        /// <summary>
        /// Example: "$CSV1.LF(2)$" gives sentinel "$", text "CSV1.LF(2)", token "CSV1", operator
        /// "LF" and arguments [2]. Every failure leaves _isValidString false, and callers skip
        /// invalid strings.
        /// </summary>
        private void Parse()
        {
            _isValidString = false;
            try
            {
                if (_valueToParse == null || _valueToParse.Length == 0)
                {
                    return;
                }

                // The first character is the sentinel, whatever it is; a one-character string has
                // no token and stays invalid.
                _sentinel = _valueToParse[0].ToString();

                if (_valueToParse.Length == 1)
                {
                    return;
                }

                // Every copy of the sentinel is removed, not just the outer pair.
                string tempString = _valueToParse.Replace(_sentinel,"");

                if (_valueToParse.IndexOf('.') < 0)
                {
                    _token = tempString;
                    CheckToken();
                    return;
                }
                else
                {
                    _hasOperation = true;
                    // Only the parts before the first and second '.' are used; text after a second
                    // '.' is ignored.
                    string[] split = tempString.Split('.');
                    _token = split[0];
                    if (!CheckToken())
                    {
                        return;
                    }
                    else
                    {
                        // Validity is reset until the operation and its numbers have also been
                        // checked.
                        _isValidString = false;
                        string operation = split[1];
                        if (operation.StartsWith("LF") || operation.StartsWith("RT") || operation.StartsWith("MID"))
                        {
                            string[] argSplit = operation.Split('(');
                            if (argSplit.Length < 2)
                            {
                                _isValidString = false;
                                return;
                            }
                            // The operator must be exactly LF, RT or MID, so "LFX(2)" is rejected
                            // even though it passed the StartsWith test.
                            _operator = argSplit[0].ToUpper();

                            if (_operator != "LF" && _operator != "RT" && _operator != "MID")
                            {
                                _isValidString = false;
                                return;
                            }
                            // Exactly one ')' must follow the '('. Removing it leaves only the
                            // argument text, which must still parse as numbers below.
                            if ((argSplit[1].IndexOf(')') < 0) || (argSplit[1].IndexOf(')') != argSplit[1].LastIndexOf(')')))
                            {
                                _isValidString = false;
                                return;
                            }

                            string newTemp = argSplit[1].Replace(")", "");

                            if (newTemp.IndexOf('.') >= 0)
                            {
                                _isValidString = false;
                                return;
                            }

                            //Make sure the operator contains a valid argument value.
                            if (operation.StartsWith("MID"))
                            {
                                // MID needs at least two comma-separated numbers, so
                                // "$CSV12.MID(3)$" is invalid; any negative number also rejects
                                // it.
                                string[] argVals = newTemp.Split(',');
                                if (argVals.Length < 2)
                                {
                                    _isValidString = false;
                                    return;
                                }
                                _arguments = new int[argVals.Length];
                                bool hasValidArg = false;
                                for (int i = 0; i < argVals.Length; i++)
                                {
                                    // A non-number such as "a" in "$CSV1.LF(a)$" makes int.Parse
                                    // throw, and the catch below turns that into an invalid
                                    // result.
                                    _arguments[i] = int.Parse(argVals[i]);
                                    
                                    if (_arguments[i] >= 0)
                                    {
                                        hasValidArg = true;
                                    }
                                    else
                                    {
                                        hasValidArg = false;
                                        break;
                                    }
                                }

                                if (hasValidArg)
                                {
                                    _isValidString = true;
                                }
                                else
                                {
                                    _isValidString = false;
                                    return;
                                }

                            }
                            else
                            {
                                // LF and RT accept exactly one non-negative number.
                                if (newTemp.IndexOf(',') >= 0)
                                {
                                    _isValidString = false;
                                    return;
                                }
                                _arguments = new int[1];
                                _arguments[0] = int.Parse(newTemp);
                                if (_arguments[0] >= 0)
                                {
                                    _isValidString = true;
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
            catch
            {
                // Any exception during parsing marks the string invalid instead of escaping the
                // constructor.
                _isValidString = false;
            }
        }

        /// <summary>
        /// Keeps the first n characters, or the whole value when it is shorter: LF(2) on "123455"
        /// gives "12".
        /// </summary>
        private string LEFT(string valueToParse)
        {
            if (valueToParse.Length < _arguments[0])
            {
                return valueToParse;
            }
            return valueToParse.Substring(0, _arguments[0]);
        }

        /// <summary>
        /// Keeps the last n characters by removing the rest: RT(2) on "123455" gives "55".
        /// </summary>
        private string RIGHT(string valueToParse)
        {
            if (valueToParse.Length < _arguments[0])
            {
                return valueToParse;
            }
            return valueToParse.Remove(0,valueToParse.Length - _arguments[0]);
        }

        /// <summary>
        /// Uses only the first two arguments, as a zero-based start and a length.
        /// </summary>
        private string MID(string valueToParse)
        {
            int begin = _arguments[0];
            int length = _arguments[1];
            // begin and length are clamped to the value, so a begin past the end gives "".
            // Example: MID(2,3) on "123455" gives "345".
            if (begin > valueToParse.Length)
            {
                begin = valueToParse.Length;
            }
            if (length > valueToParse.Length - begin)
            {
                length = valueToParse.Length - begin;
            }
            return valueToParse.Substring(begin,length);
        }

        /// <summary>
        /// Executes the operation extracted from originally string value. Replaces newValue
        /// if it contains a valid operator. Only supports LEFT, RIGHT and MID operators.
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public string ApplyTokenFunctionTo(string newValue)
        {
            // Without an operation the value is used as is.
            if (_hasOperation == false)
            {
                return newValue;
            }

            string newSubValue = newValue;
            switch (this._operator)
            {
                case "LF":
                    newSubValue = LEFT(newValue);
                    break;
                case "RT":
                    newSubValue = RIGHT(newValue);
                    break;
                case "MID":
                    newSubValue = MID(newValue);
                    break;
                default:
                    newSubValue = newValue;
                    break;
            }
            return newSubValue;
        }

        /// <summary>
        /// Reparses using the text between the first and second sentinel, wrapped in the sentinel
        /// again. Example: "to $CSV2$ now" with '$' parses "$CSV2$" and returns true; only that
        /// first span is examined.
        /// </summary>
        public bool ContainsValidVariableValue(string searchable, char sentinel)
        {
            ResetValues();
            if (searchable.IndexOf(sentinel) == -1)
            {
                return false;
            }
            string[] split = searchable.Split(sentinel);
            if (split.Length < 2)
            {
                return false;
            }
           
            _valueToParse = sentinel + split[1] + sentinel;
            Parse();
            if (IsValidString && this.Sentinel == sentinel.ToString())
            {
                return true;
            }
            return false;
        }

    }
}
