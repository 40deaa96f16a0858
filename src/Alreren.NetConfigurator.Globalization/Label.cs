/*
 * Holds one localized text, and the private constructor allows only the Create factories to build
 * it.
 */
using System.Text;

namespace Alreren.NetConfigurator.Globalization
{
    public class Label
    {
        private readonly string _value;

        private Label(string value)
        {
            _value = value;
        }

        public static Label Create(string value)
        {
            return new Label(value);
        }

        public static Label Create(StringBuilder value)
        {
            return new Label(value.ToString());
        }

        /// <summary>
        /// Puts the code before the text, separated by a spaced dash, so "E1" with "Invalid URI"
        /// gives "E1 - Invalid URI".
        /// </summary>
        public string WithCode(string code)
        {
            return string.Format("{0} - {1}", code, _value);
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
