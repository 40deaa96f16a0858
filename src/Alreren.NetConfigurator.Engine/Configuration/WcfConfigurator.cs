/*
 * Writes setting values into WCF endpoint addresses of a configuration file on disk, saving only
 * when ConfigureEndpoints reports success.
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
    internal class WcfConfigurator : IConfiguration, IAggregateRoot
    {
        public bool Configure(string filePath, List<ConfigurationSetting> settings)
        {
            XDocument doc = XDocument.Load(filePath);

            bool result = ConfigureEndpoints(doc, settings);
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

        private bool ConfigureEndpoints(XDocument document, IEnumerable<ConfigurationSetting> settings)
        {
            bool result = true;
            try
            {
                // Descendants finds endpoints at any depth under system.serviceModel. Each setting
                // key is matched against contract, and only the first matching endpoint's address
                // changes; later endpoints with the same contract keep theirs. An endpoint without
                // a contract attribute, or a match without an address attribute, throws. The catch
                // then returns false and Configure skips saving.
                var endpoints = document.Descendants("system.serviceModel").Descendants("endpoint");
                foreach (ConfigurationSetting setting in settings)
                {
                    var endpoint = endpoints.Where(e => e.Attribute("contract").Value == setting.Key).FirstOrDefault();
                    if (endpoint != null)
                    {
                        endpoint.Attribute("address").SetValue(setting.Value);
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
