using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Common
{
    /// <summary>
    /// Reads an application's configuration file back into one catalogue group.
    /// </summary>
    public interface IComposition : IAggregateRoot
    {
        /// <summary>
        /// Copies the values of the application's file into the catalogue.
        /// </summary>
        /// <param name="netConfig">The application, its file and the group's settings</param>
        /// <returns>Whether the catalogue was composed</returns>
        bool Compose(NetConfig netConfig);
    }
}
