/*
 * Writes setting values into appSettings entries of a configuration file on disk, saving only when
 * ConfigureApp reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Engine.Configuration
{
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    internal class AppConfigurator : IConfiguration, IAggregateRoot
    {
        public bool Configure(string filePath, List<ConfigurationSetting> settings)
        {
            XDocument doc = XDocument.Load(filePath);

            bool result = ConfigureApp(doc, settings);
            if (result)
            {
                doc.Save(filePath);
            }

            return result;
        }

        public void Reset()
        {
            // Nothing to be done.
        }

        private bool ConfigureApp(XDocument document, IEnumerable<ConfigurationSetting> settings)
        {
            var result = true;
            try
            {
                // Each setting updates the first add whose key equals its key; unmatched settings
                // are ignored. An add with no key attribute, or a match with no value attribute,
                // throws. The catch turns that into false, so Configure leaves the file unsaved
                // even though earlier settings were already applied in memory.
                var apps = document.Descendants("appSettings").Elements("add");
                foreach (ConfigurationSetting setting in settings)
                {
                    var app = apps.Where(e => e.Attribute("key").Value == setting.Key).FirstOrDefault();
                    if (app != null)
                    {
                        app.Attribute("value").SetValue(setting.Value);
                    }
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }
    }
}
