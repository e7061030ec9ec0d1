namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// Read-only view of the connector settings, with one active DMS chosen among the named
    /// entries.
    /// </summary>
    public interface IRMSConfigurationReadOnly
    {
        /// <summary>
        /// Update the configuration to the most up to date version from disk.
        /// </summary>
        void UpdateRMSConfiguration();

        /// <summary>
        /// Update the configuration to the most up to date version from disk. If 
        /// pathToConfigurationFile is not null or empty then load from the specified file
        /// </summary>
        /// <param name="pathToConfigurationFile">Path to configuration file</param>
        void UpdateRMSConfiguration(string pathToConfigurationFile);

        /// <summary>
        /// Returns the names of all configured systems, each usable as dmsName in the other
        /// members.
        /// </summary>
        string[] GetDMSNames();

        /// <summary>
        /// Gets the name of the active DMS.
        /// </summary>
        /// <returns>If none is active, returns null</returns>
        string GetActiveDMS();

        /// <summary>
        /// Gets the type of the DMS.
        /// </summary>
        /// <param name="dmsName">Name of DMS to get type.</param>
        /// <returns>If name not defined, returns null</returns>
        string GetDMSType(string dmsName);

        /// <summary>
        /// Determines whether the configuration contains a configuration for the specified DMS.
        /// </summary>
        /// <param name="dmsName">DMS name to check.</param>
        bool ContainsDMSConfiguration(string dmsName);

        /// <summary>
        /// Get the configuration information at the specified xPath location.
        /// </summary>
        /// <remarks>
        /// Property is case insensitive.
        /// </remarks>
        string this[string pathToSetting] { get; }
    }
}
