/*
 * Supplies the English text for the ILabeler entries, and each member builds a new Label on every
 * access instead of caching one. Fixed texts are expression-bodied properties. Parameterized texts
 * splice their arguments into interpolated strings, and the optional-name messages drop the quoted
 * name when it is null or empty. Labeler returns this class for the codes "en" and "eng" and also
 * for any code it does not recognize, so these strings are the fallback language.
 */
using System.Collections.Generic;
using System.Text;

namespace Alreren.NetConfigurator.Globalization
{
    internal class EnglishLabeler : ILabeler
    {
        #region Etichette

        public Label BackupFiles => Label.Create("Backup files?");
        public Label ApplicationsFile => Label.Create("Application file");
        public Label ConfigurationsFile => Label.Create("Configuration file");
        public Label ConfigurationFile => Label.Create("Configuration file");
        public Label ChooseApplicationsPathToConfigure => Label.Create("Choose the base path of the applications to configure");
        public Label ChooseApplicationsPathToCompose => Label.Create("Choose the base path of the applications to compose");
        public Label ChooseApplicationsPathToAutoCompose => Label.Create("Choose the base path of the applications to automatically compose");
        public Label RunConfiguration => Label.Create("Runs configuration");
        public Label RunComposition => Label.Create("Runs composition");
        public Label GoToHome => Label.Create("Go to home page");
        public Label ValidateUrl => Label.Create("Validate URLs");
        public Label Application => Label.Create("Application");
        public Label Configuration => Label.Create("Configuration");
        public Label Composition => Label.Create("Composition");
        public Label Outcome => Label.Create("Outcome");
        public Label Message => Label.Create("Message");
        public Label Url => Label.Create("URL");
        public Label ConfigurationMode => Label.Create("Configuration mode");
        public Label CompositionMode => Label.Create("Composition mode");
        public Label InvalidURI => Label.Create("Invalid URI");
        public Label RunAutoComposition => Label.Create("Run automatic composition");

        public Label SuccessfulConfiguration => Label.Create("Configuration completed successfully");
        public Label SuccessfulComposition => Label.Create("Composition completed successfully");
        public Label SuccessfulValidation => Label.Create("Validation completed successfully");
        /// <summary>
        /// The percentage is printed as given, followed by a percent sign, so 40 yields
        /// "Configuration partially performed (40%)". Nothing here clamps the value to the range 0
        /// to 100.
        /// </summary>
        public Label PartialConfiguration(int percentage) => Label.Create($"Configuration partially performed ({percentage}%)");
        public Label PartialComposition(int percentage) => Label.Create($"Composition partially performed ({percentage}%)");
        public Label PartialValidation(int percentage) => Label.Create($"Validation partially performed ({percentage}%)");
        public Label ConfigurationNotPerformed => Label.Create("Configuration not performed");
        public Label CompositionNotPerformed => Label.Create("Composition not performed");
        public Label ValidationNotPerformed => Label.Create("Validation not performed");

        public Label OperationNotExecutable => Label.Create("Operation not executable");
        public Label DirectoryNotFound => Label.Create("Directory not found");
        public Label FileNotFound(string fullPath) => Label.Create($"File not found '{fullPath}'");
        public Label FileNotFoundInDirectory() => Label.Create("File not found in specified directory");
        public Label FileNotFoundInDirectory(string path) => Label.Create($"File not found in specified directory ({path})");
        public Label FileNotFoundInDirectory(string file, string path) => Label.Create($"File not found ({file}) in specified directory ({path})");
        /// <summary>
        /// The middle of the path is shortened to a literal backslash, ellipsis, backslash. For
        /// example, file "app.config", root "C:\Apps" and folder "Web" give "File not found
        /// (app.config) in specified directory (C:\Apps\...\Web)".
        /// </summary>
        public Label FileNotFoundInDirectory(string file, string rootPath, string folderName) => Label.Create($"File not found ({file}) in specified directory ({rootPath}\\...\\{folderName})");
        public Label FirstFileConfiguredSuccessfully(string path, int count) => Label.Create($"'{path}', first of {count} found, configured successfully");
        /// <summary>
        /// A null or empty name removes the quoted part entirely, so "" gives "Configurator
        /// unknown" while "Sql" gives "Configurator "Sql" unknown". The next three messages use the
        /// same pattern.
        /// </summary>
        public Label UnknownConfigurator(string configuratorName) => Label.Create($"Configurator{(string.IsNullOrEmpty(configuratorName) ? string.Empty : $" \"{configuratorName}\"")} unknown");
        public Label UnknownComposer(string composerName) => Label.Create($"Composer{(string.IsNullOrEmpty(composerName) ? string.Empty : $" \"{composerName}\"")} unknown");
        public Label AutocompositionAlreadyPerformed(string compositionName) => Label.Create($"Composition{(string.IsNullOrEmpty(compositionName) ? string.Empty : $" \"{compositionName}\"")} already performed");
        /// <summary>
        /// Only this member repeats the empty-string default on the class itself. The other
        /// optional-name members get their default from ILabeler, which applies when they are
        /// called through that interface.
        /// </summary>
        public Label ApplicationNotReference(string applicationName = "") => Label.Create($"The application{(string.IsNullOrEmpty(applicationName) ? string.Empty : $" \"{applicationName}\"")} is not that of reference");

        /// <summary>
        /// Collects the missing keys in a single StringBuilder and passes it to Label.Create, which
        /// stores the text as a string.
        /// </summary>
        public Label CompositionPartiallyPerformed(IEnumerable<string> unconfiguredSettings)
        {
            var sb = new StringBuilder();

            sb.Append("Setting keys missing:");
            foreach (var setting in unconfiguredSettings)
            {
                // Each key gets a leading space and a trailing comma, so the built text always
                // ends with one extra character that the next step removes.
                sb.AppendFormat(" {0},", setting);
            }
            // Drops the last character. With keys "A" and "B", the builder holds "Setting keys
            // missing: A, B," and becomes "Setting keys missing: A, B". With no keys, the colon is
            // removed instead, giving "Setting keys missing". A null sequence throws in the
            // foreach before this line is reached.
            sb.Remove(sb.Length - 1, 1);

            return Label.Create(sb);
        }

        public Label BasePathNotSpecified => Label.Create("Root path of applications to be configured not specified");

        #endregion
    }
}
