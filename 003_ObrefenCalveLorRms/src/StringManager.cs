using System.Resources;

namespace Obrefen.CalveLor.Rms {
    /// <summary>
    /// Looks up display strings and error messages from the embedded resource tables.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class StringManager : IStringManager {

        private ResourceManager m_resStringManager;
        private ResourceManager m_resErrorManager;

        /// <summary>
        /// Creates the resource managers for the string and error tables
        /// </summary>
        public StringManager()
        {
            // The base names must match the namespace-qualified names of the embedded .resources
            // files in this assembly, or lookups throw MissingManifestResourceException.
            m_resStringManager = new ResourceManager("Obrefen.CalveLor.Rms.RMSStrings", GetType().Assembly);
            m_resErrorManager = new ResourceManager("Obrefen.CalveLor.Rms.RMSErrors", GetType().Assembly);
        }
        public string GetString(string strToGet)
        {
            // Uses the current UI culture and returns null when the key is absent; a null key
            // throws ArgumentNullException.
            return m_resStringManager.GetString(strToGet);
        }
        public string GetError(string strToGet)
        {
            return m_resErrorManager.GetString(strToGet);
        }
    }
}
