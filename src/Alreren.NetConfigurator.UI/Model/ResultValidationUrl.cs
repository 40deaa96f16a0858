/*
 * Data row for one URL check: the owning application, the URL, whether it passed, and a message.
 * The setters raise no change events.
 */
using Alreren.NetConfigurator.Common;

namespace Alreren.NetConfigurator.UI.Model
{
    public sealed class ResultValidationUrl : IValidatable
    {
        private string _application;
        private string _url;
        private bool _isValid;
        private string _message;

        /// <summary>
        /// The parameterless form leaves the strings null and IsValid false.
        /// </summary>
        public ResultValidationUrl() { }

        /// <summary>
        /// With no outcome given, the URL counts as valid with an empty message; for example
        /// ("App1", "x") gives IsValid true and Message "".
        /// </summary>
        public ResultValidationUrl(string application, string url) : this(application, url, true, string.Empty)
        {
        }

        /// <summary>
        /// Same as above, but the caller sets validity; Message is still empty.
        /// </summary>
        public ResultValidationUrl(string application, string url, bool isValid) : this(application, url, isValid,
            string.Empty)
        {
        }

        public ResultValidationUrl(string application, string url, bool isValid, string message)
        {
            Application = application;
            Url = url;
            IsValid = isValid;
            Message = message;
        }

        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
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
