/*
 * Wraps a configuration URL string. It can be built only through its two factories because the
 * constructor is private.
 */
namespace Alreren.NetConfigurator.Model
{
    public class ConfigurationUrl
    {
        private string value;

        private ConfigurationUrl(string value)
        {
            this.Value = value;
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public static ConfigurationUrl CreateUnknownUrl()
        {
            return new ConfigurationUrl("http://");
        }

        public static ConfigurationUrl CreateUrl(string value)
        {
            return new ConfigurationUrl(value);
        }
    }
}
