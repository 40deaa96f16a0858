/*
 * Copies connection strings from a reference configuration file into the shared configurations
 * file. Compose loads both XML documents, and PerformComposition walks the settings. Each setting
 * key names a connectionStrings entry in the reference and selects, by key, an add entry under the
 * configuration whose id matches. Keys missing from the reference collect in _lostCompositions,
 * which Compose resets on each call and reports by throwing after the document is saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Exceptions;
using Alreren.NetConfigurator.Model;
using Alreren.NetConfigurator.Extensions;

namespace Alreren.NetConfigurator.Engine.Composition
{
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    internal class DbComposer : IComposition, IAggregateRoot
    {
        /// <summary>
        /// Keys with no matching reference connection string; rebuilt at the start of each Compose,
        /// so it only describes the latest pass.
        /// </summary>
        private IList<string> _lostCompositions;

        public bool Compose(NetConfig netConfig)
        {
            _lostCompositions = new List<string>();
            string referenceConfigurationFilePath = netConfig.ConfigurationFileReferencePath;
            string configurationsFilePath = ConfigurationHelper.ConfigurationsFilePath;

            var referenceFile = XDocument.Load(referenceConfigurationFilePath);
            var configurationsFile = XDocument.Load(configurationsFilePath);

            bool performed = PerformComposition(referenceFile, configurationsFile, netConfig.ConfigurationID, netConfig.ConfigurationSettings);
            // PerformComposition either returns true or rethrows, so this save runs on every pass
            // that gets this far, including passes that then throw for lost keys.
            if (performed)
            {
                configurationsFile.Save(configurationsFilePath);
            }

            if (_lostCompositions.Count > 0)
            {
                throw new CompositionPartiallyPerformedException(_lostCompositions);
            }

            return performed;
        }

        public void Reset()
        {
            // Nothing to be done.
        }

        private bool PerformComposition(XDocument referenceFile, XDocument targetFile, string configurationID, IEnumerable<ConfigurationSetting> settings)
        {
            try
            {
                foreach (var setting in settings)
                {
                    // Example: setting key "Main" matches <add name="Main" connectionString="X"/>.
                    // Only this kind of miss is recorded; the later skips below leave no trace.
                    XElement connectionString = referenceFile.Descendants("connectionStrings").Elements("add").FirstOrDefault(e => (string) e.Attribute("name") == setting.Key);
                    if (connectionString == null)
                    {
                        _lostCompositions.Add(setting.Key);
                        continue;
                    }

                    XAttribute connectionStringAttribute = connectionString.Attribute("connectionString");
                    if (connectionStringAttribute == null)
                    {
                        continue;
                    }

                    // Takes the first add whose key equals the setting key, inside any name
                    // element whose id is the configuration ID. With the example above, "X" is
                    // copied into its value attribute.
                    XElement targetNamedSetting =
                        targetFile.Descendants("configuration")
                                  .Elements("name")
                                  .Where(e => (string) e.Attribute("id") == configurationID)
                                  .Elements("add")
                                  .FirstOrDefault(e => (string) e.Attribute("key") == setting.Key);
                    if (targetNamedSetting == null)
                    {
                        continue;
                    }
                    

                    XAttribute targetValueAttribute = targetNamedSetting.Attribute("value");
                    if (targetValueAttribute == null)
                    {
                        continue;
                    }

                    targetValueAttribute.SetValue(connectionStringAttribute.Value);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Logged under the method name and rethrown, so Compose neither saves nor throws
                // the partial-composition exception.
                Trace.WriteLine(string.Format("Exception: {0}", ex), "DbComposer.PerformComposition");
                throw;
            }
        }
    }
}
