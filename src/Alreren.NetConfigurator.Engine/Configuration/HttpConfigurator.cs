/*
 * Rewrites every HTTP address in a configuration file: each attribute whose value starts with http
 * and each element named value whose text does. Configure stores the settings and extracts the
 * exception hosts and resource overrides, which ChangeServiceHost and GetUpdatedUrl read from the
 * fields, so those fields must be set before any rewrite. Each address either keeps its host, when
 * that host is listed as an exception, or gets a host chosen from the ASP.NET or Java settings
 * followed by an optional resource-name override. The file is saved only when the whole rewrite
 * succeeds.
 */
namespace Alreren.NetConfigurator.Engine.Configuration
{  	
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Common;
    using Exceptions;
    using Extensions;
    using Model;
    using System.Reflection;

    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    internal class HttpConfigurator : IConfiguration
    {
        /// <summary>
        /// Hosts are compared case-insensitively against each URL's host; a match leaves that URL
        /// untouched.
        /// </summary>
        private List<ConfigurationSetting> _exceptionsSettings;
        /// <summary>
        /// Each override entry maps a resource name (its key) to a replacement name (its value).
        /// </summary>
        private List<ConfigurationSetting> _overrideSettings;
        private List<ConfigurationSetting> _settings;

        public bool Configure(string filePath, List<ConfigurationSetting> settings) 
        {
            //primeiro passo: carregar os parâmetros, as exceções e as regras de substituição
            this._settings = settings;
            this._exceptionsSettings = ConfigurationHelper.GetSettings(_settings, HttpSection.Exceptions);
            this._overrideSettings = ConfigurationHelper.GetSettings(_settings, HttpSection.Overrides);
            XDocument document = XDocument.Load(filePath);

            bool result = ChangeServiceHost(document);

            if(result)
                document.Save(filePath);

            return result;
        }

        public void Reset()
        {
        }

		private bool ChangeServiceHost(XDocument document) 
        {
            try
            {
                //obter whebrefs
                var webRefs = document.Elements().Descendants().Attributes()
                                        .Where(e => e.Value.StartsWith("http"));

                foreach (var webRef in webRefs)
                {
                    var nameAttribute = string.Empty;
                    var url = webRef.Value;

                    if (webRef.PreviousAttribute != null)
                        nameAttribute = webRef.PreviousAttribute.Value.ToLower();

                    // Attributes whose preceding attribute contains "base" always get the ASP.NET
                    // rules, whatever their own address looks like.
                    if (nameAttribute.Contains("base"))
                    {
                        webRef.SetValue(GetUpdatedUrl(url, HttpSection.Aspnet));
                        continue;
                    }

                    // Both checks test the original url, so exactly one of the ASP.NET or Java
                    // rule sets is applied to each attribute.
                    if(url.IsAspnetUrl())
                        webRef.SetValue(GetUpdatedUrl(url, HttpSection.Aspnet));

                    if(!url.IsAspnetUrl())
                        webRef.SetValue(GetUpdatedUrl(url, HttpSection.Java));
                }

                // Only elements literally named value are rewritten in this pass; other elements
                // whose text starts with http are left alone.
                var valueElements = document.Elements().Descendants().Where(e => e.Name == "value" 
                                                && e.Value.StartsWith("http"));

                foreach (var element in valueElements)
                {
                    var url = element.Value;

                    if (url.IsAspnetUrl())
                        element.SetValue(GetUpdatedUrl(url, HttpSection.Aspnet));

                    if (!url.IsAspnetUrl())
                        element.SetValue(GetUpdatedUrl(url, HttpSection.Java));
                }

            }
            catch (Exception ex)
            {
                // The original exception is replaced by one carrying only its message, and
                // Configure never reaches the save.
                throw new ConfigurationException(ex.Message);
            }

            return true;
		}

        private string GetUpdatedUrl(string url, HttpSection httpSection) 
        {
            string newUrl;
            var actualHost = url.GetHost();

            //verifica se o host entra nas exceções
            bool hasException = _exceptionsSettings.Exists(s => s.Value.ToLower() == actualHost.ToLower());
            // Example: an exception value of OLDHOST and a URL host of oldhost match, so the URL
            // is returned as it is.
            if (!hasException)
            {
                string currentHost = string.Empty;

                var currentSettings = ConfigurationHelper.GetSettings(_settings, httpSection);
                foreach (var setting in currentSettings.Where(setting => !string.IsNullOrEmpty(setting.Key) 
                                                                        && url.ToLower().Contains(setting.Key.ToLower()))) 
                {
                    currentHost = setting.Value;
                    break;
                }

                //caso não encontre matcheamento por chave, pega o valor padrão
                if(string.IsNullOrEmpty(currentHost))
                {
                    // If neither a key match nor an empty-key setting exists, currentHost stays
                    // empty and is passed to ReplaceHost as it is.
                    foreach (var setting in currentSettings)
                    {
                        if (string.IsNullOrEmpty(setting.Key))
                        {
                            currentHost = setting.Value;
                            break;
                        }
                    }
                }
                
                newUrl = url.ReplaceHost(currentHost);

                //obtém o nome do resource - o último nome do arquivo
                var resourceName = url.GetResourceName();

                if (!string.IsNullOrEmpty(resourceName))
                {
                    // The resource name is taken from the original URL but replaced in the already
                    // re-hosted one; the key comparison ignores case, and the first matching
                    // override is used.
                    bool hasOverride = _overrideSettings.Exists(o => o.Key.ToLower() == resourceName.ToLower());

                    if (hasOverride)
                    {
                        var value = _overrideSettings.Find(o => o.Key.ToLower() == resourceName.ToLower()).Value;

                        newUrl = newUrl.ReplaceResourceName(value);
                    }
                }

            }
            else
            {
                newUrl = url;
            }

            return newUrl;
        }
    }
}
