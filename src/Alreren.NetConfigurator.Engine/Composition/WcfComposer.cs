/*
 * Copies WCF endpoint addresses from an application's reference config file into the shared
 * configurations.xml. Compose loads both documents and hands them to PerformComposition, which
 * looks up each requested key as an endpoint contract under system.serviceModel and writes that
 * endpoint's address into the matching add element of the configuration with the given ID. The
 * main document is saved once the pass completes, then any keys with no matching endpoint are
 * raised together as a partial-composition exception.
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

namespace Alreren.NetConfigurator.Engine.Composition
{
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    internal class WcfComposer : IComposition, IAggregateRoot
    {
        /// <summary>
        /// Collects contract names with no matching endpoint during PerformComposition so Compose
        /// can report them; each Compose call starts a fresh list.
        /// </summary>
        private IList<string> _lostCompositions;

        #region IComposition Members

        public bool Compose(NetConfig netConfig)
        {
            _lostCompositions = new List<string>();

            string settingsFilePath = netConfig.ConfigurationFileReferencePath;
            string mainFilePath = ConfigurationHelper.ConfigurationsFilePath;

            // Loading both files first means a missing or malformed file throws before anything is
            // changed or saved.
            XDocument settingsDoc = XDocument.Load(settingsFilePath);
            XDocument mainDoc = XDocument.Load(mainFilePath);

            bool compositionResult = PerformComposition(settingsDoc, mainDoc, netConfig.ConfigurationID, netConfig.ConfigurationSettings);

            if (compositionResult)
            {
                // Saving precedes the lost-keys check, so addresses that were matched are kept on
                // disk even if the exception below is thrown.
                mainDoc.Save(mainFilePath);
            }

            if (_lostCompositions.Count > 0)
            {
                throw new CompositionPartiallyPerformedException(_lostCompositions);
            }

            return compositionResult;
        }

        public void Reset()
        { }

        #endregion IComposition Members

        private bool PerformComposition(XDocument referenceFile, XDocument targetFile, string configurationID,
            IEnumerable<ConfigurationSetting> settings)
        {
            try
            {
                foreach (ConfigurationSetting setting in settings)
                {
                    // The setting key is compared with the endpoint's contract attribute, not with
                    // a name; the first endpoint with that contract anywhere below
                    // system.serviceModel wins.
                    XElement element = referenceFile.Descendants("system.serviceModel").Descendants("endpoint")
                        .FirstOrDefault(e => (string)e.Attribute("contract") == setting.Key);

                    if (element == null)
                    {
                        _lostCompositions.Add(setting.Key);
                    }
                    else
                    {
                        // Only add elements under configuration/name elements whose id equals the
                        // configuration ID are searched, and the first add with a matching key is
                        // updated.
                        XElement targetKeyElement = targetFile.Descendants("configuration").Elements("name")
                            .Where(e => (string)e.Attribute("id") == configurationID)
                            .Elements("add")
                            .FirstOrDefault(e => (string)e.Attribute("key") == setting.Key);

                        // A missing target add element or value attribute skips the key without
                        // recording it as lost.
                        if (targetKeyElement != null)
                        {
                            XAttribute valueAttribute = targetKeyElement.Attribute("value");

                            if (valueAttribute != null)
                            {
                                // If the matched endpoint has no address attribute, reading Value
                                // throws, and the catch below traces and rethrows, so Compose does
                                // not save.
                                valueAttribute.SetValue(element.Attribute("address").Value);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Traces under this method's name and rethrows unchanged, leaving the error to
                // Compose's caller.
                Trace.WriteLine(string.Format("Exception: {0}", ex), "WcfComposer.PerformComposition");
                throw;
            }
        }
    }
}
