/*
 * Copies application-setting values from an application's reference config file into the shared
 * configurations.xml. Compose loads both XML documents and passes them to PerformComposition,
 * which finds each requested key in the reference file's applicationSettings and writes its text
 * into the matching add element under the configuration with the given ID. The main document is
 * saved whenever PerformComposition returns true, which it does unless it throws. Keys missing
 * from the reference file are then reported together as a partial-composition exception.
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
    internal class ApplicationComposer : IComposition, IAggregateRoot
    {
        /// <summary>
        /// Carries the keys not found in the reference file from PerformComposition back to
        /// Compose; it is replaced with a new list at the start of every Compose call, so keys from
        /// earlier calls are never reported again.
        /// </summary>
        private IList<string> _lostCompositions;

        #region IComposition Members

        public bool Compose(NetConfig netConfig)
        {
            _lostCompositions = new List<string>();

            string settingsFilePath = netConfig.ConfigurationFileReferencePath;
            string mainFilePath = ConfigurationHelper.ConfigurationsFilePath;

            // Both files are loaded in full before any lookup, so a missing or malformed file
            // throws here and nothing is saved.
            XDocument settingsDoc = XDocument.Load(settingsFilePath);
            XDocument mainDoc = XDocument.Load(mainFilePath);

            bool compositionResult = PerformComposition(settingsDoc, mainDoc, netConfig.ConfigurationID, netConfig.ConfigurationSettings);

            if (compositionResult)
            {
                // The save happens before the lost-keys check, so values that were found stay
                // written to disk even when the exception below is thrown.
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
                    // Only the first setting whose name attribute equals the key is used; a
                    // setting without a name attribute casts to null and never matches.
                    XElement element = referenceFile.Descendants("applicationSettings").Descendants("setting")
                        .FirstOrDefault(e => (string)e.Attribute("name") == setting.Key);

                    if (element == null)
                    {
                        _lostCompositions.Add(setting.Key);
                    }
                    else
                    {
                        // Walks configuration/name elements whose id equals the configuration ID,
                        // then their add children, and takes the first whose key attribute
                        // matches; any other configuration IDs are left untouched.
                        XElement targetKeyElement = targetFile.Descendants("configuration").Elements("name")
                            .Where(e => (string)e.Attribute("id") == configurationID)
                            .Elements("add")
                            .FirstOrDefault(e => (string)e.Attribute("key") == setting.Key);

                        // A key present in the reference file but without a target add element, or
                        // without a value attribute, is skipped silently and is not counted as
                        // lost.
                        if (targetKeyElement != null)
                        {
                            XAttribute valueAttribute = targetKeyElement.Attribute("value");

                            if (valueAttribute != null)
                            {
                                // XElement.Value joins all descendant text, so for a setting
                                // containing a value child with text abc, the written value is
                                // abc.
                                valueAttribute.SetValue(element.Value);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // The exception is traced with this method's name as category and then rethrown,
                // so Compose neither saves nor reports lost keys when this happens.
                Trace.WriteLine(string.Format("Exception: {0}", ex), "ApplicationComposer.PerformComposition");
                throw;
            }
        }
    }
}
