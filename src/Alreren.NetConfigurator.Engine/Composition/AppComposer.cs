/*
 * Copies appSettings values from a reference configuration file into the matching entries of the
 * shared configurations file for one configuration ID. Compose loads both documents, and
 * PerformComposition walks the given settings by key and overwrites the target values in memory.
 * Compose then saves the target and reports any keys the reference lacked. Values that were copied
 * stay in the saved file even when some keys were lost, because the save happens before the
 * partial-composition exception is thrown.
 */
using System.Collections.Generic;

namespace Alreren.NetConfigurator.Engine.Composition
{  
    using System.Xml.Linq;
    using Model;
    using System.Diagnostics;
    using System;
    using Common;
    using Exceptions;
    using System.Reflection;
    using System.Linq;
    
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    internal class AppComposer : IComposition
    {
        /// <summary>
        /// Keys of settings that were not found in the reference appSettings; the list is recreated
        /// on every Compose call so that an earlier run's losses are not reported again.
        /// </summary>
        IList<string> _lostCompositions;

        public bool Compose(NetConfig netConfig) 
        {
            _lostCompositions = new List<string>();

            var referenceFilePath = netConfig.ConfigurationFileReferencePath;
            var targetFilePath = ConfigurationHelper.ConfigurationsFilePath;
            
            XDocument referenceFile = XDocument.Load(referenceFilePath);
            XDocument targetFile = XDocument.Load(targetFilePath);

            bool result = PerformComposition(referenceFile, targetFile, netConfig.ConfigurationID, netConfig.ConfigurationSettings);

            if (result)
                targetFile.Save(targetFilePath);

            // Example: the settings are A and B and the reference holds only A; A is written and
            // saved, then the exception carries B.
            if (_lostCompositions.Count > 0)
                throw new CompositionPartiallyPerformedException(_lostCompositions);

            return result;
        }

        public void Reset()
        {
        }

        private bool PerformComposition(XDocument referenceFile, XDocument targetFile, string configurationID, IEnumerable<ConfigurationSetting> settings)
        {
            try
            {
                foreach (var setting in settings)
                {
                    // Only the setting's key is used here; the value written comes from the
                    // reference file, and the first add element with that key wins.
                    var applicationSetting = (from e in referenceFile.Descendants("appSettings").Elements("add")
                                              where (string)e.Attribute("key") == setting.Key
                                              select e).FirstOrDefault();


                    if (applicationSetting == null)
                    {
                        _lostCompositions.Add(setting.Key);
                        continue;
                    }

                    var refValue = applicationSetting.Attribute("value");

                    // A reference entry without a value attribute is skipped without being
                    // recorded as lost.
                    if (refValue == null)
                        continue;

                    // Target entries are add elements under the configuration's name element whose
                    // id equals configurationID; a missing target entry or value attribute is
                    // silently skipped.
                    var applicationsSettings = targetFile.Descendants("configuration").Elements("name").Where(e => (string)e.Attribute("id") == configurationID).Elements("add");

                    if (applicationsSettings != null)
                    {
                        var target = applicationsSettings.Where(e => (string)e.Attribute("key") == setting.Key).FirstOrDefault();

                        if (target != null)
                        {
                            var value = target.Attribute("value");

                            if (value != null)
                                value.SetValue(refValue.Value);
                        }
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                // The method returns true unless something throws; the exception is traced under
                // this method's category and rethrown unchanged to Compose, so nothing is saved.
                Trace.WriteLine(string.Format("Exception: {0}", ex), "AppComposer.PerformComposition");
                throw;
            }
        }
    }
}
