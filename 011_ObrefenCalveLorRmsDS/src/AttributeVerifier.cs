using obrefen.dgpcmncs.core.diagnostics;

namespace Obrefen.CalveLor.Rms.DS
{
    /// <summary>
    /// The AttributeVerifier class verifies DocuShare attributes.
    /// </summary>
    public sealed class AttributeVerifier
    {
        /// <summary>
        /// Lazily created without locking; concurrent first calls may each build an instance.
        /// </summary>
        private static AttributeVerifier _instance = null;

        private AttributeVerifier()
        {
            CommonLogger.TraceEntry(this.GetType().FullName, "AttributeVerifier");
            CommonLogger.TraceExit(this.GetType().FullName, "AttributeVerifier");
        }

        /// <summary>
        /// The Instance property returns the singleton instance of the AttributeVerifier
        /// object.
        /// </summary>
        public static AttributeVerifier Instance
        {
            get
            {
                CommonLogger.TraceEntry("Obrefen.CalveLor.Rms.DS.AttributeVerifier", "get_Instance");
                if (_instance == null)
                {
                    _instance = new AttributeVerifier();
                }
                CommonLogger.TraceExit("Obrefen.CalveLor.Rms.DS.AttributeVerifier", "get_Instance");
                return _instance;
            }
        }

        /// <summary>
        /// The Verify method checks to see if the <see cref="AttributeCollection"/>
        /// in a given document is consistent with the underlying DocuShare version.
        /// Verify returns true if there are no errors in verification; otherwise
        /// false.
        /// </summary>
        /// <param name="attributes"><see cref="AttributeCollection"/> to check against.</param>
        /// <param name="schema"><see cref="DSSchema"/> that represents the DocuShare Schema.</param>
        /// <param name="objectClass">Class of the document, collection or file.</param>
        /// <returns>
        /// True if there are no errors in verification; otherwise false.
        /// </returns>
        public bool Verify(AttributeCollection attributes, DSSchema schema,
            string objectClass)
        {
            bool failed = false;
            bool schemaSynchronized = false;
            ObjectClass currentObjectClass = null;
            // Stops at the first attribute that is missing from the schema; an empty collection
            // verifies as true.
            foreach (System.Collections.DictionaryEntry entry in attributes)
            {
                AttributeEntry attributeEntry = (AttributeEntry)entry.Value;
                // Default RMS attributes are skipped, so the schema is synchronized only when at
                // least one other attribute is present.
                if (!AttributeMap.IsDefaultRmsAttribute(attributeEntry.ActualName))
                {
                    // Only if DocuShare
                    if (!schemaSynchronized)
                    {
                        schema.Synchronize();
                        schemaSynchronized = true;
                        // If the class is not in the schema, currentObjectClass is null and the
                        // next Contains call throws.
                        currentObjectClass = schema.ObjectClasses[objectClass];
                    }
                    // Check if exists
                    if (!currentObjectClass.Properties.Contains(attributeEntry.ActualName))
                    {
                        failed = true; // failed, another plugin in the System
                        break;
                    }
                }
            }
            // test the flag to see if we validated
            return (!failed);
        }
    }
}
