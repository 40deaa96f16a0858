using System.Collections.Generic;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Common
{
    /// <summary>
    /// Writes one catalogue group into an application's configuration file.
    /// </summary>
    public interface IConfiguration : IAggregateRoot
    {
        /// <summary>
        /// Applies the settings to the file at the path.
        /// </summary>
        /// <param name="filePath">The application's configuration file</param>
        /// <param name="settings">The settings of the catalogue group</param>
        /// <returns>Whether the file was configured</returns>
        bool Configure(string filePath, List<ConfigurationSetting> settings);
    }
}
