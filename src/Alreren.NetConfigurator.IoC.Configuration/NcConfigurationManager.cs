/*
 * Builds one process-wide copy of the application's appSettings on first access and returns that
 * same instance on every later access. Creating and filling the copy both happen inside the lock,
 * so racing threads see a filled collection. Later changes to ConfigurationManager.AppSettings are
 * not reflected in it.
 */
using System.Configuration;
using System.Collections.Specialized;

namespace Alreren.NetConfigurator.IoC.Configuration
{
    public class NcConfigurationManager
    {
        private class NcSettingsSection : NameValueCollection
        {
            [System.Diagnostics.DebuggerNonUserCode]
            public void GetSettings()
            {
                // Only an empty collection is filled, so a repeated call adds nothing.
                if (this.Count == 0)
                {
                    NameValueCollection appSettings = ConfigurationManager.AppSettings;
                    for (int i = 0; i < appSettings.Count; i++)
                    {
                        string item = appSettings.Keys[i];
                        // Keys already present are skipped, because Add on an existing key would
                        // append the value and make the indexer return both values joined by a
                        // comma.
                        if (this[item] == null)
                        {
                            base.Add(item, appSettings[i]);
                        }
                    }
                }
            }
        }

        private static readonly object lockingObject = new object();

        private static NcSettingsSection _settings = null;
        
        [System.Diagnostics.DebuggerNonUserCode]
        public static NameValueCollection AppSettings
        {
            get
            {
                lock (lockingObject)
                {
                    if (_settings == null)
                    {
                        _settings = new NcSettingsSection();
                        _settings.GetSettings();
                    }

                    return _settings;
                }
            }
        }
    }
}
