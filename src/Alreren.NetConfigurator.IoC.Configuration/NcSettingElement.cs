/*
 * Describes one setting entry with three required string attributes, key, type and mapTo. The key
 * is what identifies the entry within NcSettingCollection.
 */
using System.Configuration;

namespace Alreren.NetConfigurator.IoC.Configuration
{
    public class NcSettingElement : ConfigurationElement
    {
        [ConfigurationProperty("key", IsRequired = true)]
        public string Key
        {
            get { return base["key"] as string; }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string Type
        {
            get { return base["type"] as string; }
        }

        [ConfigurationProperty("mapTo", IsRequired = true)]
        public string MapTo
        {
            get { return base["mapTo"] as string; }
        }
    }
}
