/*
 * Reads a named custom configuration section and exposes its NcSettings child element, whose
 * entries are defined by NcSettingCollection and NcSettingElement.
 */
using System;
using System.Configuration;

namespace Alreren.NetConfigurator.IoC.Configuration
{
    public class NcConfiguration : ConfigurationSection
    {
        public static NcConfiguration GetConfig(string sectionName)
        {
            if (string.IsNullOrEmpty(sectionName)) throw new ArgumentNullException("sectionName");

            try
            {
                // A missing section yields null here, while a section of another type makes the
                // cast throw.
                return (NcConfiguration)ConfigurationManager.GetSection(sectionName);
            }
            catch (Exception)
            {
                throw;
            }

        }

        [ConfigurationProperty("NcSettings")]
        public NcSettingCollection NcSettings
        {
            // When the indexer yields null, a new empty collection is returned on each call and is
            // not stored in the section.
            get { return (NcSettingCollection)base["NcSettings"] ?? new NcSettingCollection(); }
        }
    }
}
