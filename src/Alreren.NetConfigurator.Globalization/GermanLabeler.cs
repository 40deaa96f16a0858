/*
 * Supplies the German text for the ILabeler entries, and Labeler picks this class when the
 * language code is "de" or "ger". It has the same member set and string-building logic as the
 * English and Italian labelers; only the wording differs. Constant messages are properties, and
 * messages that carry data are methods that interpolate their arguments. A new Label is built on
 * every call. Callers therefore get text in German, but the messages are shaped the same way in
 * every language.
 */
using System.Collections.Generic;
using System.Text;

namespace Alreren.NetConfigurator.Globalization
{
    internal class GermanLabeler : ILabeler
    {
        #region Etichette

        public Label BackupFiles => Label.Create("Dateien sichern?");
        public Label ApplicationsFile => Label.Create("Anwendungsdateien");
        public Label ConfigurationsFile => Label.Create("Konfigurationsdatei");
        public Label ConfigurationFile => Label.Create("Konfigurationsdatei");
        public Label ChooseApplicationsPathToConfigure => Label.Create("Wählen Sie den Basispfad der zu konfigurierenden Anwendungen");
        public Label ChooseApplicationsPathToCompose => Label.Create("Wählen Sie den Basispfad der zu komponieren Anwendungen");
        public Label ChooseApplicationsPathToAutoCompose => Label.Create("Wählen Sie den Basispfad der zu automatisc komponieren Anwendungen");
        public Label RunConfiguration => Label.Create("Führt die Konfiguration aus");
        public Label RunComposition => Label.Create("Führt die Komposition aus");
        public Label GoToHome => Label.Create("Zurück zur Startseite");
        public Label ValidateUrl => Label.Create("Validiert die URL");
        public Label Application => Label.Create("Anwendung");
        public Label Configuration => Label.Create("Konfiguration");
        public Label Composition => Label.Create("Komposition");
        public Label Outcome => Label.Create("Ergebnis");
        public Label Message => Label.Create("Nachricht");
        public Label Url => Label.Create("URL");
        public Label ConfigurationMode => Label.Create("Konfigurationsmodus");
        public Label CompositionMode => Label.Create("Kompositionsmodus");
        public Label InvalidURI => Label.Create("Ungültiger URI");
        public Label RunAutoComposition => Label.Create("Führt die automatische Komposition aus");

        public Label SuccessfulConfiguration => Label.Create("Konfiguration erfolgreich abgeschlossen");
        public Label SuccessfulComposition => Label.Create("Komposition erfolgreich abgeschlossen");
        public Label SuccessfulValidation => Label.Create("Validierung erfolgreich abgeschlossen");
        /// <summary>
        /// The integer is inserted unchanged before a percent sign, so 75 gives "Konfiguration
        /// teilweise erfolgt (75%)". Negative values and values over 100 pass through as they are.
        /// </summary>
        public Label PartialConfiguration(int percentage) => Label.Create($"Konfiguration teilweise erfolgt ({percentage}%)");
        public Label PartialComposition(int percentage) => Label.Create($"Komposition teilweise erfolgt ({percentage}%)");
        public Label PartialValidation(int percentage) => Label.Create($"Validierung teilweise erfolgt ({percentage}%)");
        public Label ConfigurationNotPerformed => Label.Create("Konfiguration nicht erfolgt");
        public Label CompositionNotPerformed => Label.Create("Komposition nicht erfolgt");
        public Label ValidationNotPerformed => Label.Create("Validierung nicht erfolgt");

        public Label OperationNotExecutable => Label.Create("Operation kann nicht ausgeführt werden");
        public Label DirectoryNotFound => Label.Create("Verzeichnis nicht gefunden");
        public Label FileNotFound(string fullPath) => Label.Create($"File nicht gefunden '{fullPath}'");
        public Label FileNotFoundInDirectory() => Label.Create("File nicht im Verzeichnis gefunden");
        public Label FileNotFoundInDirectory(string path) => Label.Create($"File nicht im Verzeichnis gefunden ({path})");
        public Label FileNotFoundInDirectory(string file, string path) => Label.Create($"File nicht ({file}) im Verzeichnis gefunden ({path})");
        /// <summary>
        /// The root and the folder are joined by a literal "\...\" that hides whatever lies between
        /// them. For example, root "D:\Apps" and folder "Api" print "(D:\Apps\...\Api)" after the
        /// file name.
        /// </summary>
        public Label FileNotFoundInDirectory(string file, string rootPath, string folderName) => Label.Create($"File nicht ({file}) im Verzeichnis gefunden ({rootPath}\\...\\{folderName})");
        public Label FirstFileConfiguredSuccessfully(string path, int count) => Label.Create($"'{path}', die erste der {count} gefundenen Dateien, erfolgreich konfiguriert");
        /// <summary>
        /// The conditional inserts a space and the quoted name only when the name has text, so null
        /// gives "Konfigurator unbekannt". The composer, composition and application messages below
        /// follow the same rule.
        /// </summary>
        public Label UnknownConfigurator(string configuratorName) => Label.Create($"Konfigurator{(string.IsNullOrEmpty(configuratorName) ? string.Empty : $" \"{configuratorName}\"")} unbekannt");
        public Label UnknownComposer(string composerName) => Label.Create($"Composer{(string.IsNullOrEmpty(composerName) ? string.Empty : $" \"{composerName}\"")} unbekannt");
        public Label AutocompositionAlreadyPerformed(string compositionName) => Label.Create($"Komposition{(string.IsNullOrEmpty(compositionName) ? string.Empty : $" \"{compositionName}\"")} bereits durchgeführt");
        /// <summary>
        /// The empty-string default lets callers omit the name, which yields the unnamed form "Die
        /// Anwendung ist nicht die Referenzanwendung".
        /// </summary>
        public Label ApplicationNotReference(string applicationName = "") => Label.Create($"Die Anwendung{(string.IsNullOrEmpty(applicationName) ? string.Empty : $" \"{applicationName}\"")} ist nicht die Referenzanwendung");

        /// <summary>
        /// Enumerates the sequence exactly once while appending to the builder. Passing null throws
        /// as soon as the loop starts.
        /// </summary>
        public Label CompositionPartiallyPerformed(IEnumerable<string> unconfiguredSettings)
        {
            var sb = new StringBuilder();

            sb.Append("Setting keys fehlen:");
            foreach (var setting in unconfiguredSettings)
            {
                // Every key is written as a space, the key and a comma, which guarantees one
                // surplus trailing character for the removal below.
                sb.AppendFormat(" {0},", setting);
            }
            // Removing the last character turns "Setting keys fehlen: X, Y," into "Setting keys
            // fehlen: X, Y". When the sequence is empty, the removed character is the colon,
            // leaving "Setting keys fehlen".
            sb.Remove(sb.Length - 1, 1);

            return Label.Create(sb);
        }

        public Label BasePathNotSpecified => Label.Create("Zu konfigurierender Basispfad der Anwendungen nicht angegeben");

        #endregion
    }
}
