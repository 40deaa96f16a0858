/*
 * Gathers what describes one application's configuration: its name, a configuration ID, the path
 * of a referenced configuration file and its list of settings. Both constructors only store the
 * values given, without checking them.
 */
namespace Alreren.NetConfigurator.Model
{
    using System.Collections.Generic;

    public class NetConfig
    {
        private string applicationName;
        private string configurationID;
        private string configurationFileReferencePath;
        /// <summary>
        /// The caller's list itself is stored, not a copy, so later changes to that list show
        /// through ConfigurationSettings.
        /// </summary>
        private List<ConfigurationSetting> configurationSettings;

        /// <summary>
        /// Leaves every field null, including the settings list, so ConfigurationSettings must be
        /// assigned before anything is added to it.
        /// </summary>
        public NetConfig()
        {
        }

        public NetConfig(string applicationName,
                         string configurationID,
                         string configurationFileReferencePath,
                         List<ConfigurationSetting> configurationSettings)
        {
            this.ApplicationName = applicationName;
            this.ConfigurationID = configurationID;
            this.ConfigurationFileReferencePath = configurationFileReferencePath;
            this.ConfigurationSettings = configurationSettings;
        }

        public string ApplicationName
        {
            get { return this.applicationName; }
            set { this.applicationName = value; }
        }

        public string ConfigurationID
        {
            get { return this.configurationID; }
            set { this.configurationID = value; }
        }

        public string ConfigurationFileReferencePath
        {
            get { return this.configurationFileReferencePath; }
            set { this.configurationFileReferencePath = value; }
        }

        public List<ConfigurationSetting> ConfigurationSettings
        {
            get { return this.configurationSettings; }
            set { this.configurationSettings = value; }
        }
    }
}
