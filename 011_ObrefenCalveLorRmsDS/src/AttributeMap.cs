using Obrefen.CalveLor.Rms.Attributes;
using System;
using System.Collections;
using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.DS
{
    /// <summary>
    /// The AttributeMap class represents a map that maps RMS attributes to DocuShare
    /// attributes and vice versa.
    /// </summary>
    public sealed class AttributeMap
    {
        /// <summary>
        /// The ValueEntry class represents a value stored in a map entry.
        /// </summary>
        private class ValueEntry
        {
            private string _value;
            private bool _mappingPossible;
            /// <summary>
            /// The ValueEntry constructor creates a ValueEntry instance.
            /// </summary>
            public ValueEntry()
            { }

            /// <summary>
            /// The ValueEntry constructor creates a ValueEntry instance.
            /// </summary>
            /// <param name="value">Value of the entry.</param>
            /// <param name="mappingPossible">Indicates if a transformation is possible.</param>
            public ValueEntry(string value, bool mappingPossible)
            {
                Value = value;
                MappingPossible = mappingPossible;
            }

            /// <summary>
            /// The Value attribute gets/sets the value of the entry.
            /// </summary>
            public string Value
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

            /// <summary>
            /// The MappingPossible attribute gets/sets if a mapping transformation is possible.
            /// </summary>
            public bool MappingPossible
            {
                get
                {
                    return _mappingPossible;
                }

                set
                {
                    _mappingPossible = value;
                }
            }
        }

        /// <summary>
        /// Built once in the static constructor and only read afterwards; Hashtable indexers return
        /// null for missing keys.
        /// </summary>
        private static Hashtable _rmsToDSTable = new Hashtable();
        private static Hashtable _dsToRmsTable = new Hashtable();
        /// <summary>
        /// Only the keys matter in the exception tables; every value stored is null.
        /// </summary>
        private static Hashtable _dsToRmsExceptions = new Hashtable();
        private static Hashtable _dsToRmsStringExceptions = new Hashtable();
        private static Hashtable _rmsToDSExceptions = new Hashtable();
        private static Hashtable _rmsToDSStringExceptions = new Hashtable();

        static AttributeMap()
        {
            CommonLogger.TraceEntry("Obrefen.CalveLor.Rms.DS.AttributeMap", "static - AttributeMap");
            // Order matters: the DS-to-RMS exceptions must be filled before InitializeDSToRmsTable
            // reads them through IsDSToRmsException.
            InitializeDSToRmsStringExceptions();
            InitializeDSToRmsExceptions();
            InitializeRmsToDSTable();
            InitializeDSToRmsTable();
            InitializeRmsToDSExceptions();
            InitializeRmsToDSStringExceptions();
            CommonLogger.TraceExit("Obrefen.CalveLor.Rms.DS.AttributeMap", "static - AttributeMap");
        }

        /// <summary>
        /// The InitializeDSToRmsStringExceptions method initializes the DSToRms
        /// String exceptions.
        /// </summary>
        private static void InitializeDSToRmsStringExceptions()
        {
            // Lower-case DocuShare names; ContainsKey is case-sensitive, so other casings are not
            // treated as exceptions.
            _dsToRmsStringExceptions.Add("handle", null);
            _dsToRmsStringExceptions.Add("lockdiscovery", null);
            _dsToRmsStringExceptions.Add("entityowner", null);
            _dsToRmsStringExceptions.Add("displayname", null);
        }

        /// <summary>
        /// The InitializeDSToRmsExceptions method initializes the DSToRms exceptions.
        /// </summary>
        private static void InitializeDSToRmsExceptions()
        {
            // DefaultAttribute.Handle, DefaultAttribute.Locked, DefaultAttribute.LockedBy, 
            // DefaultAttribute.Owner, DefaultAttribute.DSUniqueID
            _dsToRmsExceptions.Add(DefaultAttribute.Handle, null);
            // These members are kept out of the DS-to-RMS table, so DSToRms returns null for their
            // DocuShare names.
            _dsToRmsExceptions.Add(DefaultAttribute.Locked, null);
            _dsToRmsExceptions.Add(DefaultAttribute.LockedBy, null);
            _dsToRmsExceptions.Add(DefaultAttribute.Owner, null);
            _dsToRmsExceptions.Add(DefaultAttribute.DSUniqueID, null);
        }

        /// <summary>
        /// The InitializeRmsToDSExceptions method initializes the RmsToDS exceptions.
        /// </summary>
        private static void InitializeRmsToDSExceptions()
        {
            // DefaultAttribute.Locked, DefaultAttribute.LockedBy
            _rmsToDSExceptions.Add(DefaultAttribute.Locked, null);
            _rmsToDSExceptions.Add(DefaultAttribute.LockedBy, null);
        }

        /// <summary>
        /// The InitializeRmsToDSStringExceptions method initializes the RmsToDS
        /// String exceptions.
        /// </summary>
        private static void InitializeRmsToDSStringExceptions()
        {
            // Lookups are case-sensitive, so only these exact spellings count as exceptions.
            _rmsToDSStringExceptions.Add("Locked", null);
            _rmsToDSStringExceptions.Add("LockedBy", null);
        }

        /// <summary>
        /// The IsDSToRmsException method checks if the given attribute is a DSToRms
        /// exception.  It will return true if the attribute is an exception; otherwise 
        /// false.
        /// </summary>
        /// <param name="attribute">Attribute to check.</param>
        /// <returns>True if the attribute is a DSToRms exception; otherwise false.</returns>
        public static bool IsDSToRmsException(DefaultAttribute attribute)
        {
            bool result = false;
            if (_dsToRmsExceptions.ContainsKey(attribute))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The IsDSToRmsException method checks if the given attribute is a DSToRms
        /// exception.  It will return true if the attribute is an exception; otherwise 
        /// false.
        /// </summary>
        /// <param name="attribute">Attribute to check.</param>
        /// <returns>True if the attribute is a DSToRms exception; otherwise false.</returns>
        public static bool IsDSToRmsException(string attribute)
        {
            bool result = false;
            if (_dsToRmsStringExceptions.ContainsKey(attribute))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The IsRmsToDSException method checks if the given attribute is a RmsToDS
        /// exception.  It will return true if the attribute is an exception; otherwise 
        /// false.
        /// </summary>
        /// <param name="attribute">Attribute to check.</param>
        /// <returns>True if the attribute is a RmsToDS exception; otherwise false.</returns>
        public static bool IsRmsToDSException(DefaultAttribute attribute)
        {
            bool result = false;
            if (_rmsToDSExceptions.ContainsKey(attribute))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The IsRmsToDSException method checks if the given attribute is a RmsToDS
        /// exception.  It will return true if the attribute is an exception; otherwise 
        /// false.
        /// </summary>
        /// <param name="attribute">Attribute to check.</param>
        /// <returns>True if the attribute is a RmsToDS exception; otherwise false.</returns>
        public static bool IsRmsToDSException(string attribute)
        {
            bool result = false;
            if (_rmsToDSStringExceptions.ContainsKey(attribute))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// The InitializeDSToRmsTable method initializes the DSToRms map.
        /// </summary>
        private static void InitializeDSToRmsTable()
        {
            // Every enum member is visited; members that lack either the RMS or the DS name
            // attribute are skipped.
            string[] defaultAttributes = Enum.GetNames(typeof(DefaultAttribute));
            DefaultAttribute attribute;
            string rmsKey;
            string dsKey;
            foreach (string name in defaultAttributes)
            {
                attribute = (DefaultAttribute)Enum.Parse(typeof(DefaultAttribute), name);
                rmsKey = SupportedAttributeExtractor.ExtractActualNameFrom(
                    attribute, typeof(RmsSupportedAttribute));
                dsKey = SupportedAttributeExtractor.ExtractActualNameFrom(
                    attribute, typeof(DSSupportedAttribute));
                if ((rmsKey != null) && (dsKey != null) && (!IsDSToRmsException(attribute)))
                {
                    // Add throws ArgumentException if two members share a DS name, and that would
                    // make the static constructor fail.
                    _dsToRmsTable.Add(dsKey, rmsKey);
                }
            }
        }

        /// <summary>
        /// The InitializeRmsToDSTable method initializes the RmsToDS map.
        /// </summary>
        private static void InitializeRmsToDSTable()
        {
            // Members are added even when mapping is not possible, so IsDefaultRmsAttribute still
            // knows about them.
            string[] defaultAttributes = Enum.GetNames(typeof(DefaultAttribute));
            DefaultAttribute attribute;
            string rmsKey;
            string dsKey;
            bool mappingPossible;
            ValueEntry value;
            foreach (string name in defaultAttributes)
            {
                attribute = (DefaultAttribute)Enum.Parse(typeof(DefaultAttribute), name);
                rmsKey = SupportedAttributeExtractor.ExtractActualNameFrom(
                    attribute, typeof(RmsSupportedAttribute));
                dsKey = SupportedAttributeExtractor.ExtractActualNameFrom(
                    attribute, typeof(DSSupportedAttribute));
                mappingPossible = SupportedAttributeExtractor.ExtractMappingPossibleFrom(
                    attribute, typeof(DSSupportedAttribute));

                if ((rmsKey != null) && (dsKey != null))
                {
                    value = new ValueEntry(dsKey, mappingPossible);
                    // Add throws if two members share an RMS name.
                    _rmsToDSTable.Add(rmsKey, value);
                }
            }
        }

        /// <summary>
        /// The DSToRms method maps a DocuShare attribute key to an RMS attribute key.
        /// </summary>
        /// <param name="key">Key that represents DocuShare attribute value.</param>
        /// <returns>Matching RMS attribute key.</returns>
        public static string DSToRms(string key)
        {
            string value = null;
            if (_dsToRmsTable != null)
            {
                // Returns null for an unknown key; a null key makes the Hashtable indexer throw.
                value = (string)_dsToRmsTable[key];
            }
            return value;
        }

        /// <summary>
        /// The IsDefaultRmsAttribute method checks if a given key corresponds to an 
        /// RMS default attribute.  It will return true if the key corresponds to an
        /// RMS default attribute, otherwise false.
        /// </summary>
        /// <param name="key">Key to check.</param>
        /// <returns>
        /// True if the key corresponds to an RMS default attribute, otherwise false.
        /// </returns>
        public static bool IsDefaultRmsAttribute(string key)
        {
            // Includes members whose mapping is not possible, because the RMS-to-DS table stores
            // them too.
            return _rmsToDSTable.ContainsKey(key);
        }

        /// <summary>
        /// The RmsToDS method maps an RMS attribute key to a DocuShare attribute key.
        /// </summary>
        /// <param name="key">Key that represents RMS attribute value.</param>
        /// <returns>Matching DocuShare attribute key.</returns>
        public static string RmsToDS(string key)
        {
            ValueEntry valueEntry = null;
            if (_rmsToDSTable != null)
            {
                valueEntry = (ValueEntry)_rmsToDSTable[key];
            }
            if (valueEntry == null)
            {
                return null;
            }
            // A known key that is flagged as not mappable gives null, the same result as an
            // unknown key.
            if (!valueEntry.MappingPossible)
            {
                return null;
            }
            return valueEntry.Value;
        }
    }
}
