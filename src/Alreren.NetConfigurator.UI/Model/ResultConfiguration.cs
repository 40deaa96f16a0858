/*
 * Plain data row for one application/configuration outcome, holding whether it is valid and an
 * optional message. The properties raise no change events, so edits made after binding do not
 * update a bound view.
 */
using Alreren.NetConfigurator.Common;

namespace Alreren.NetConfigurator.UI.Model
{
    public class ResultConfiguration : IValidatable
    {
        private string _application;
        private string _configuration;
        private bool _isValid;
        private string _message;

        public ResultConfiguration(string application, string configuration, bool isValid, string message)
        {
            Application = application;
            Configuration = configuration;
            IsValid = isValid;
            Message = message;
        }

        /// <summary>
        /// Here Message defaults to an empty string rather than null.
        /// </summary>
        public ResultConfiguration(string application, string configuration, bool isValid) : this(application, configuration, isValid, string.Empty)
        {
        }

        /// <summary>
        /// Leaves both strings null and IsValid false until the setters are used.
        /// </summary>
        public ResultConfiguration()
        {
        }

        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        public string Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
