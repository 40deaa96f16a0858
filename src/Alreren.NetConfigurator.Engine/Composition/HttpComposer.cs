/*
 * Rewrites host values in the "http" configuration of the shared configurations file from absolute
 * URLs found in a reference configuration file. Compose loads both documents and calls
 * ComposeHttp, which scans "value" elements and then attributes, passing each URL to
 * PerformComposition. That method sorts the URL into the aspnet or java section and checks the
 * section's appref against the application name. It then writes the URL's host into the add entry
 * whose key starts the resource name, or into the keyless default entry. A static cache of
 * section, resource and host keeps an identity from being composed twice until Reset clears it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Exceptions;
using Alreren.NetConfigurator.Extensions;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Engine.Composition
{
    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    internal class HttpComposer : IComposition, IAggregateRoot
    {
        /// <summary>
        /// Shared by all instances and kept across Compose calls. Once an identity is added here,
        /// every later URL with the same section, resource and host throws
        /// AutocompositionAlreadyPerformedException.
        /// </summary>
        private static Dictionary<HttpConfigurationIdentity, bool> compositionCache;
        /// <summary>
        /// Exception-section settings whose values mark URLs to skip; replaced on each Compose.
        /// </summary>
        private List<ConfigurationSetting> _exceptionsSettings;

        public bool Compose(NetConfig netConfig)
        {
            if (compositionCache == null)
            {
                compositionCache = new Dictionary<HttpConfigurationIdentity, bool>(
                    new HttpConfigurationIdentityComparer());
            }

            _exceptionsSettings = ConfigurationHelper.GetSettings(netConfig.ConfigurationSettings,
                                                                  HttpSection.Exceptions);

            var referenceFile = XDocument.Load(netConfig.ConfigurationFileReferencePath);
            var configurationsFile = XDocument.Load(ConfigurationHelper.ConfigurationsFilePath);

            try
            {
                // An ApplicationNotReferentException thrown here stops the whole pass; what was
                // composed before it is saved and the call reports success.
                bool result = ComposeHttp(referenceFile, configurationsFile, 
                    netConfig.ApplicationName, netConfig.ConfigurationID);

                // ComposeHttp returns true or rethrows, so a normal pass always saves.
                if (result)
                {
                    configurationsFile.Save(ConfigurationHelper.ConfigurationsFilePath);
                }
                
                return result;
            }
            catch (AutocompositionAlreadyPerformedException)
            {
                // These exceptions count as success.
                return true;
            }
            catch (ApplicationNotReferentException)
            {
                configurationsFile.Save(ConfigurationHelper.ConfigurationsFilePath);
                return true;
            }
        }

        public void Reset()
        {
            compositionCache = null;
        }

        private void ComposeByAttributes(XDocument referenceFile, XDocument configurationsFile, string appName, string appConfigName)
        {
            // Elements().Descendants() yields only the root's descendants, so attributes on the
            // root element are not scanned. Values starting with "https" match as well.
            var httpAttributes =
                referenceFile.Elements().Descendants().Attributes().Where(e => e.Value.StartsWith("http"));
            foreach (var httpAttribute in httpAttributes)
            {
                // Swallowed per URL so one cached identity does not stop the scan;
                // ApplicationNotReferentException is not caught here and ends the whole pass.
                try
                {
                    PerformComposition(configurationsFile, appName, appConfigName, httpAttribute.Value);
                }
                catch (AutocompositionAlreadyPerformedException)
                {
                }
            }
        }

        private void ComposeByElements(XDocument referenceFile, XDocument configurationsFile, string appName, string appConfigName)
        {
            // Matches elements named "value" whose text content starts with "http"; as above, the
            // root itself is not considered.
            var httpElements =
                referenceFile.Elements().Descendants().Where(e => e.Name == "value" && e.Value.StartsWith("http"));
            foreach (var httpElement in httpElements)
            {
                try
                {
                    PerformComposition(configurationsFile, appName, appConfigName, httpElement.Value);
                }
                catch (AutocompositionAlreadyPerformedException)
                {
                }
            }
        }

        private bool ComposeHttp(XDocument referenceFile, XDocument configurationsFile, string appName, string appConfigName)
        {
            try
            {
                // Elements run first. When an attribute URL maps to the same add entry with a
                // different host, its host overwrites the one written from the element.
                ComposeByElements(referenceFile, configurationsFile, appName, appConfigName);
                ComposeByAttributes(referenceFile, configurationsFile, appName, appConfigName);

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Exception: {0}", ex), "HttpComposer.ComposeHttp");
                throw;
            }
        }

        private bool IsAlreadyComposed(HttpSection section, string resourceName, string hostName)
        {
            HttpConfigurationIdentity configurationIdentity = new HttpConfigurationIdentity(section, resourceName, hostName);
            return compositionCache.ContainsKey(configurationIdentity);
        }

        private void PerformComposition(XDocument targetFile, string appName, string appConfigName, string httpValue)
        {
            // URLs listed as exceptions, root URLs and relative URLs are dropped without any
            // change or cache entry.
            if (!httpValue.IsExceptionUrl(_exceptionsSettings.Select(e => e.Value)) && !httpValue.IsRootUrl() && !httpValue.IsRelativeUrl())
            {
                var section = Enum.GetName(typeof(HttpSection), HttpSection.Aspnet).ToLower();
                var sectionKind = HttpSection.Aspnet;

                string resourceName = httpValue.GetResourceName();
                string hostName = httpValue.GetHost();

                // ASP.NET URLs go to the "aspnet" section and all others to the "java" section.
                if (!httpValue.IsAspnetUrl())
                {
                    section = Enum.GetName(typeof(HttpSection), HttpSection.Java).ToLower();
                    sectionKind = HttpSection.Java;
                }

                // The target is the configuration with id "http" whatever appConfigName is;
                // appConfigName only appears in the exception message.
                var configurations = targetFile.Descendants("configuration").Elements("name").Where(
                    e => (string)e.Attribute("id") == "http");

                // Only the first section element's appref is read; when it is absent or empty, any
                // application may compose.
                XElement settingSection = configurations.Descendants(section).FirstOrDefault();
                string appRef = string.Empty;
                if (settingSection != null)
                {
                    XAttribute appRefAttribute = settingSection.Attribute("appref");
                    if (appRefAttribute != null)
                    {
                        appRef = appRefAttribute.Value;
                    }
                }

                if (!string.IsNullOrEmpty(appRef))
                {
                    if (appName.ToLower() != appRef.ToLower())
                    {
                        throw new ApplicationNotReferentException(appRef);
                    }
                }

                var settingsKeys = new List<string>();

                var currentSettingsKeys = from c in configurations.Descendants(section).Elements("add").Attributes("key")
                                          select c.Value;
                settingsKeys.AddRange(currentSettingsKeys);

                // Checked after the appref test, so an application mismatch takes precedence over
                // a cached identity.
                if (IsAlreadyComposed(sectionKind, resourceName, hostName)) 
                {
                    throw new AutocompositionAlreadyPerformedException(appConfigName);
                }

                bool serviceFound = false;
                // Example: resource "ordersapi" and key "Orders" give length 9 >= 6, and "orders"
                // equals the lowercase prefix, so serviceFound is set. An empty resource name
                // never searches and falls to the default entry.
                if (!string.IsNullOrEmpty(resourceName))
                {
                    foreach (string key in settingsKeys)
                    {
                        if (resourceName.Length >= key.Length)
                        {
                            if (key.ToLower() == resourceName.ToLower() ||
                                resourceName.Substring(0, key.Length).ToLower() == key.ToLower())
                            {
                                serviceFound = true;
                            }
                        }
                    }
                }

                XElement setting;
                // The first entry whose key begins the resource name, by the same rule, is selected.
                if (serviceFound)
                {
                    // Picks the first matching entry in document order, not the longest key. With
                    // keys "Ord" then "Orders", "ordersapi" gets "Ord".
                    setting = configurations.Descendants(section).Elements("add").FirstOrDefault(
                        e => e.Attribute("key") != null && resourceName.StartsWith(e.Attribute("key").Value, StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    // Fallback: the first add with no key attribute acts as the section default.
                    setting = configurations.Descendants(section).Elements("add").FirstOrDefault(
                        a => a.Attribute("key") == null);
                }

                // When no entry is found, nothing is written or cached, so the same URL is tried
                // again on a later pass. A found entry without a value attribute is still cached.
                if (setting != null)
                {
                    XAttribute valueAttribute = setting.Attribute("value");
                    if (valueAttribute != null)
                    {
                        valueAttribute.SetValue(hostName);
                    }

                    SaveInCache(sectionKind, resourceName, hostName);
                }
            }
        }

        private void SaveInCache(HttpSection section, string resourceName, string hostName)
        {
            HttpConfigurationIdentity identity = new HttpConfigurationIdentity(section, resourceName, hostName);
            // Dictionary.Add throws on a duplicate identity; the IsAlreadyComposed check in
            // PerformComposition keeps cached identities from reaching here.
            compositionCache.Add(identity, true);
        }
    }
}
