/*
 * Holds one configuration setting as a name, key and value, all plain strings stored without any
 * checks.
 */
namespace Alreren.NetConfigurator.Model
{
    public class ConfigurationSetting
    {
        private string name;
        private string key;
        private string value;

        /// <summary>
        /// Leaves Name, Key and Value null until they are assigned through the properties.
        /// </summary>
        public ConfigurationSetting()
        {
        }

        public ConfigurationSetting(string name, string key, string value)
        {
            this.Name = name;
            this.Key = key;
            this.Value = value;
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Key
        {
            get { return this.key; }
            set { this.key = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
