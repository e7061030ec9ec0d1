// Stand-in for the maker's shared "dgpcmncs" library (not in the tree): the clients' new-repository
// connect mode, kept as the member name in one registry value.
using System;
using Microsoft.Win32;

namespace obrefen.dgpcmncs
{
    public class RegistryConfiguration
    {
        public enum ClientNewRepositoryValues { DisableZConnector, EnableD1ZConnector, EnableV2Connector }

        public class ClientNewRepositoryRegistryKey
        {
            private const string KeyPath = @"Software\Obrefen\Documents On Demand\CurrentVersion\RMS";
            private const string ValueName = "ClientNewRepository";

            /// <summary>
            /// Read from and written to the registry at once; a missing value reads as EnableD1ZConnector.
            /// </summary>
            public ClientNewRepositoryValues Value
            {
                get
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
                    {
                        string text = key == null ? null : key.GetValue(ValueName) as string;
                        return text == null ? ClientNewRepositoryValues.EnableD1ZConnector
                            : (ClientNewRepositoryValues)Enum.Parse(typeof(ClientNewRepositoryValues), text);
                    }
                }
                set
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
                    {
                        key.SetValue(ValueName, value.ToString());
                    }
                }
            }
        }
    }
}
