/*
 * Holds one configuration file's validation outcome for display: the file, whether it passed and a
 * message. Every property is settable, so an instance made with the parameterless constructor can
 * be filled in afterwards.
 */
using Alreren.NetConfigurator.Common;

namespace Alreren.NetConfigurator.UI.Model
{
    /// <summary>
    /// Wrap del risultato su modello di uso per l'interfaccia.
    /// </summary>
    public class ResultValidationFile : IValidatable
    {
        public ResultValidationFile() { }

        /// <summary>
        /// A file given only by its path counts as valid and gets an empty message.
        /// </summary>
        public ResultValidationFile(string configurationFile) : this(configurationFile, true, string.Empty) { }

        public ResultValidationFile(string configurationFile, bool isValid, string message)
        {
            ConfigurationFile = configurationFile;
            IsValid = isValid;
            Message = message;
        }

        public string ConfigurationFile { get; set; }
        
        public bool IsValid { get; set; }
        
        public string Message { get; set; }
    }
}
