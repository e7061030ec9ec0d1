namespace Obrefen.CalveLor.Rms.Configuration
{
    /// <summary>
    /// Adds editing to the read-only view; edits reach disk only through StoreConfiguration.
    /// </summary>
    public interface IRMSConfigurationReadWrite : IRMSConfigurationReadOnly
    {
        /// <summary>
        /// Load the configuration from the configuration file if it exists otherwise 
        /// read the default configuration from the deployment directory.
        /// </summary>
        void LoadConfiguration();

        void StoreConfiguration();

        void SetActiveDMS(string activeDMSName);

        void ClearActiveDMS();

        void DeleteConfiguration(string dmsName);

        /// <summary>
        /// The dmsType string is expected to name a DMSType member, matching what GetDMSType
        /// returns.
        /// </summary>
        void AddEmptyConfiguration(string newDmsName, string dmsType, bool status);

        /// <summary>
        /// Get/set the configuration setting at the specified xPath location.
        /// </summary>
        /// <remarks>
        /// Property is case insensitive.
        /// </remarks>
        new string this[string pathToSetting] { get; set; }

        void SetAuthenticationServer(string authServer);

        string GetAuthenticationServer();

        /// <summary>
        /// Kept separate from SetAuthenticationServer so the server name can be kept while its use
        /// is turned off.
        /// </summary>
        void SetUsingAuthenticationServer(bool usingAuthServer);

        bool GetUsingAuthenticationServer();
    }
}
