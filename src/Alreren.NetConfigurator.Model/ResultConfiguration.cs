/*
 * Reports the outcome of configuring one application: the application and configuration as
 * strings, whether the outcome was valid, and a message.
 */
namespace Alreren.NetConfigurator.Model
{
    public class ResultConfiguration
    {
        private string application;
        private string configuration;
        private bool isValid;
        private string message;

        public ResultConfiguration(string application,
                                   string configuration,
                                   bool isValid,
                                   string message)
        {
            this.Application = application;
            this.Configuration = configuration;
            this.IsValid = isValid;
            this.Message = message;
        }

        /// <summary>
        /// The three-argument form passes an empty message, so Message is "" rather than null. Only
        /// the parameterless constructor leaves it null.
        /// </summary>
        public ResultConfiguration(string application, string configuration, bool isValid) : this(application, configuration, isValid, string.Empty)
        {
        }

        /// <summary>
        /// Leaves the three strings null and IsValid false, so an unfilled result reads as invalid.
        /// </summary>
        public ResultConfiguration()
        {
        }

        public string Application
        {
            get { return this.application; }
            set { this.application = value; }
        }

        public string Configuration
        {
            get { return this.configuration; }
            set { this.configuration = value; }
        }

        public bool IsValid
        {
            get { return this.isValid; }
            set { this.isValid = value; }
        }

        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }
    }
}
