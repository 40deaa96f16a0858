/*
 * Writes setting values into the applicationSettings section of a configuration file. Each
 * setting's key is matched to a setting element's name attribute, and the text of that element's
 * value child is replaced. Configure saves the file only when ConfigureApplication reports
 * success.
 */
namespace Alreren.NetConfigurator.Engine.Configuration
{  
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Model;
    using Common;
    using System.Reflection;

    [Obfuscation(Exclude = true, ApplyToMembers = false)]
    internal class ApplicationConfigurator : IConfiguration
    {
        public bool Configure(string filePath, List<ConfigurationSetting> settings)
        {
            XDocument document = XDocument.Load(filePath);

            bool result = ConfigureApplication(document, settings);

            if (result)
                document.Save(filePath);

            return result;
        }

        public void Reset()
        {
        }

        private bool ConfigureApplication(XDocument document, IEnumerable<ConfigurationSetting> settings)
        {
            bool result = true;

            try
            {
                var elements = document.Descendants("applicationSettings").Descendants("setting");

                foreach (var setting in settings)
                {
                    // The name comparison is case-sensitive and the first match wins; keys with no
                    // matching element are ignored.
                    var element = elements.Where(e => e.Attribute("name").Value == setting.Key).FirstOrDefault();

                    if (element != null)
                        element.Element("value").Value = setting.Value;
                }
            }
            catch
            {
                // Any exception, e.g. from a setting element without a name attribute or without a
                // value child, makes the result false, so the partly edited document is not saved.
                result = false;
            }
        
            return result;
        }
    }
}
