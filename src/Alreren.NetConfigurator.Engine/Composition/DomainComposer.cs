/*
 * Copies the forms-authentication domain from a reference configuration file into the shared
 * configurations file for one configuration ID, at most once per ID until Reset. Compose loads
 * both documents and calls PerformComposition, which checks a static cache of already-composed IDs
 * shared by every instance. A repeat throws AutocompositionAlreadyPerformedException, which
 * Compose turns into true without saving. Reset clears that cache, so the next Compose for any ID
 * runs again.
 */
namespace Alreren.NetConfigurator.Engine.Composition
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml.Linq;
    using Common;
    using Exceptions;
    using Model;
    using System.Reflection;
    using System.Linq;

    [Obfuscation(Exclude = true, ApplyToMembers = false)]  
    internal class DomainComposer : IComposition
    {
        /// <summary>
        /// Null until the first Compose; Reset sets it back to null and Compose recreates it, so
        /// PerformComposition must only run after that initialisation.
        /// </summary>
        private static List<string> _compositionCache = null;

        public bool Compose(NetConfig netConfig)
        {
            //inicializar o cache de composição
            if (_compositionCache == null)
                _compositionCache = new List<string>();

            XDocument referenceFile = XDocument.Load(netConfig.ConfigurationFileReferencePath);
            XDocument targetFile = XDocument.Load(ConfigurationHelper.ConfigurationsFilePath);

            try
            {
                bool result = PerformComposition(referenceFile, targetFile, netConfig.ConfigurationID);

                if (result)
                    targetFile.Save(ConfigurationHelper.ConfigurationsFilePath);

                return result;
            }
            catch (AutocompositionAlreadyPerformedException)
            {
                // A repeated ID counts as success, but the target file is left unsaved.
                return true;
            }
        }

        public void Reset()
        {
            _compositionCache = null;
        }

        private bool PerformComposition(XDocument referenceFile, XDocument targetFile, string configurationID)
        {
            if (_compositionCache.Contains(configurationID))
                throw new AutocompositionAlreadyPerformedException(configurationID);

            try
            {
                // Picks the first forms element under an authentication element whose mode is
                // forms in any letter case, e.g. mode="Forms".
                var formsElement = referenceFile.Descendants("authentication").Where(e =>
                {
                    var attr = e.Attribute("mode");
                    return attr != null && attr.Value.ToLower() == "forms";
                }).Elements("forms").FirstOrDefault();

                if (formsElement != null)
                {
                    var domainAttribute = formsElement.Attribute("domain");

                    if (domainAttribute != null)
                    {
                        var applicationsSettings = targetFile.Descendants("configuration").Elements("name").Where(e => (string)e.Attribute("id") == configurationID).Elements("add");

                        if (applicationsSettings != null)
                        {
                            // The domain goes into the first add element of the configuration's
                            // name entry, whatever that element's key is.
                            var network = applicationsSettings.FirstOrDefault();

                            if (network != null)
                            {
                                var value = network.Attribute("value");

                                if (value != null)
                                    value.SetValue(domainAttribute.Value);
                            }
                        }
                    }
                }

                // The ID is cached even when no forms element, domain attribute or target entry
                // was found, so such an ID is not retried until Reset.
                _compositionCache.Add(configurationID);

                return true;
            }
            catch (Exception ex)
            {
                // Other failures are traced and rethrown, and the ID is not cached in that case.
                Trace.WriteLine(string.Format("Exception: {0}", ex), "DomainComposer.PerformComposition");
                throw;
            }
        }
    }
}
