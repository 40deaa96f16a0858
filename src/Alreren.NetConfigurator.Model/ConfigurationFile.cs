/*
 * Wraps a configuration file path. Instances come only from Create because the constructor is
 * private, though Path stays settable afterwards.
 */
namespace Alreren.NetConfigurator.Model
{
    public class ConfigurationFile
    {
        private string path;

        private ConfigurationFile(string path)
        {
            this.Path = path;
        }

        public string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }

        public static ConfigurationFile Create(string path)
        {
            return new ConfigurationFile(path);
        }
    }
}
