/*
 * Runs a full configuration pass over an application tree. Setup captures a root folder and a
 * backup flag; Configure reads the active applications and configurations through
 * ConfigurationHelper, optionally backs up each application's config file, then for each
 * configuration an application names finds its config files under the root and hands the first to
 * the configurator registered for that configuration. Every attempt, successful or not, produces
 * one ResultConfiguration, so one failing application never stops the rest.
 */
using System.Collections.Generic;
using Alreren.NetConfigurator.Common;
using Alreren.NetConfigurator.Exceptions;
using Alreren.NetConfigurator.Extensions;
using Alreren.NetConfigurator.Globalization;
using Alreren.NetConfigurator.IoC;
using Alreren.NetConfigurator.Model;
using System;
using System.Xml.Schema;

namespace Alreren.NetConfigurator.Engine
{
    public class ConfigurationManager
    {
        #region Fields Declaration

        private readonly bool _backup;

        /// <summary>
        /// Configurators resolved from the container once per instance, keyed by the ID that
        /// Configure derives from each configuration name.
        /// </summary>
        private readonly Dictionary<string, IConfiguration> _configurators;

        private readonly string _rootPath;

        #endregion Fields Declaration

        private ConfigurationManager(string rootPath, bool backup)
        {
            _configurators = Container.Resolve<IConfiguration>();

            _rootPath = rootPath;
            _backup = backup;
        }

        #region Public Methods Definition

        /// <summary>
        /// The constructor is private, so instances are created only through this method.
        /// </summary>
        public static ConfigurationManager Setup(string rootPath, bool backup)
        {
            return new ConfigurationManager(rootPath, backup);
        }

        public IEnumerable<ResultConfiguration> Configure()
        {
            var result = new List<ResultConfiguration>();

            IDictionary<Application, List<string>> applications = ConfigurationHelper.GetApplicationSettings();
            IDictionary<string, List<ConfigurationSetting>> configurations = ConfigurationHelper.GetConfigurationSettings();

            // Backups are taken before any configurator runs, so they hold the files as they were
            // before this pass.
            if (_backup)
            {
                ConfigurationHelper.CopyConfigurationsFileReference(_rootPath, applications.Keys);
            }

            foreach (var application in applications)
            {
                foreach (string configuration in application.Value)
                {
                    // Configuration names that do not appear among the active configurations are
                    // skipped and produce no result entry.
                    if (configurations.ContainsKey(configuration))
                    {
                        List<ConfigurationSetting> settings = configurations[configuration];
                        bool configured = true;
                        string errorMessage = string.Empty;

                        try
                        {
                            IList<string> referenceFilesPath = ConfigurationHelper.GetFilesRecursively(_rootPath, application.Key);

                            if (referenceFilesPath.Count > 0)
                            {
                                string configuratorID = configuration.Capitalize().Generalize();
                                IConfiguration configurator;
                                _configurators.TryGetValue(configuratorID, out configurator);

                                if (configurator == null)
                                {
                                    throw new UnknownConfiguratorException(configuratorID);
                                }

                                // Only the first file found is configured, and the multiple-files
                                // exception is thrown only after it, so that file is still updated
                                // and configured keeps the configurator's return value.
                                configured = configurator.Configure(referenceFilesPath[0], settings);

                                if (referenceFilesPath.Count > 1)
                                {
                                    throw new MultipleConfigurationFilesFoundException(referenceFilesPath[0], referenceFilesPath.Count);
                                }
                            }
                            else
                            {
                                throw new FileNotFoundException(ConfigurationHelper.ConfigurationFileName(application.Key), _rootPath, application.Key.ID);
                            }
                        }
                        catch (MultipleConfigurationFilesFoundException ex)
                        {
                            errorMessage = ex.Message;
                        }
                        catch (Exception ex)
                        {
                            // Any other failure, such as no matching file or no registered
                            // configurator, marks this application-configuration pair as not
                            // configured.
                            configured = false;
                            errorMessage = ex.Message;
                        }
                        finally
                        {
                            // Runs on every path, so each attempted pair adds exactly one result;
                            // an error message is attached only when one was caught.
                            result.Add(string.IsNullOrEmpty(errorMessage) ?
                                new ResultConfiguration(application.Key.ID, configuration, configured)
                                : new ResultConfiguration(application.Key.ID, configuration, configured, errorMessage));
                        }
                    }
                }
            }

            return result;
        }

        #endregion Public Methods Definition
    }
}
