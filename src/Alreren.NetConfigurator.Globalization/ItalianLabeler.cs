/*
 * Supplies the Italian text for the ILabeler entries, and Labeler picks this class when the
 * language code is "it" or "ita". Fixed texts are expression-bodied properties, and parameterized
 * texts are methods that interpolate their arguments. Optional names vanish from the message when
 * they are null or empty. The list of missing keys is assembled with a StringBuilder whose surplus
 * trailing character is cut off before the Label is created. Each member allocates a new Label on
 * each call, so the returned objects are never shared between callers.
 */
using System.Collections.Generic;
using System.Text;

namespace Alreren.NetConfigurator.Globalization
{
    internal class ItalianLabeler : ILabeler
    {
        #region Etichette

        public Label BackupFiles => Label.Create("Eseguire il backup dei file?");
        public Label ApplicationsFile => Label.Create("File delle applicazioni");
        public Label ConfigurationsFile => Label.Create("File delle configurazioni");
        public Label ConfigurationFile => Label.Create("File di configurazione");
        public Label ChooseApplicationsPathToConfigure => Label.Create("Scegliere il percorso base delle applicazioni da configurare");
        public Label ChooseApplicationsPathToCompose => Label.Create("Scegliere il percorso base delle applicazioni da comporre");
        public Label ChooseApplicationsPathToAutoCompose => Label.Create("Scegliere il percorso base delle applicazioni da autocomporre");
        public Label RunConfiguration => Label.Create("Esegue la configurazione");
        public Label RunComposition => Label.Create("Esegue la composizione");
        public Label GoToHome => Label.Create("Torna alla pagina iniziale");
        public Label ValidateUrl => Label.Create("Valida le URL");
        public Label Application => Label.Create("Applicazione");
        public Label Configuration => Label.Create("Configurazione");
        public Label Composition => Label.Create("Composizione");
        public Label Outcome => Label.Create("Esito");
        public Label Message => Label.Create("Messaggio");
        public Label Url => Label.Create("URL");
        public Label ConfigurationMode => Label.Create("Modalità configurazione");
        public Label CompositionMode => Label.Create("Modalità composizione");
        public Label InvalidURI => Label.Create("URI non valida");
        public Label RunAutoComposition => Label.Create("Esegue l'autocomposizione");

        public Label SuccessfulConfiguration => Label.Create("Configurazione eseguita correttamente");
        public Label SuccessfulComposition => Label.Create("Composizione eseguita correttamente");
        public Label SuccessfulValidation => Label.Create("Validazione eseguita correttamente");
        /// <summary>
        /// The value goes into the text verbatim, so 0 gives "Configurazione eseguita parzialmente
        /// (0%)" and 150 gives "(150%)". The method does no range check.
        /// </summary>
        public Label PartialConfiguration(int percentage) => Label.Create($"Configurazione eseguita parzialmente ({percentage}%)");
        public Label PartialComposition(int percentage) => Label.Create($"Composizione eseguita parzialmente ({percentage}%)");
        public Label PartialValidation(int percentage) => Label.Create($"Validazione eseguita parzialmente ({percentage}%)");
        public Label ConfigurationNotPerformed => Label.Create("Configurazione non eseguita");
        public Label CompositionNotPerformed => Label.Create("Composizione non eseguita");
        public Label ValidationNotPerformed => Label.Create("Validazione non eseguita");

        public Label OperationNotExecutable => Label.Create("Impossibile eseguire l'operazione");
        public Label DirectoryNotFound => Label.Create("La directory specificata non esiste");
        public Label FileNotFound(string fullPath) => Label.Create($"Impossibile trovare il file '{fullPath}'");
        public Label FileNotFoundInDirectory() => Label.Create("File non trovato nella directory specificata");
        public Label FileNotFoundInDirectory(string path) => Label.Create($"File non trovato nella directory specificata ({path})");
        public Label FileNotFoundInDirectory(string file, string path) => Label.Create($"File non trovato ({file}) nella directory specificata ({path})");
        /// <summary>
        /// The root path and the folder name are joined by "\...\", so "C:\Apps" and "Web" appear
        /// as "(C:\Apps\...\Web)".
        /// </summary>
        public Label FileNotFoundInDirectory(string file, string rootPath, string folderName) => Label.Create($"File non trovato ({file}) nella directory specificata ({rootPath}\\...\\{folderName})");
        public Label FirstFileConfiguredSuccessfully(string path, int count) => Label.Create($"'{path}', primo dei {count} trovati, configurato correttamente");
        /// <summary>
        /// An empty or null name produces "Configuratore sconosciuto", and "Sql" produces
        /// "Configuratore "Sql" sconosciuto", with the name in double quotes.
        /// </summary>
        public Label UnknownConfigurator(string configuratorName) => Label.Create($"Configuratore{(string.IsNullOrEmpty(configuratorName) ? string.Empty : $" \"{configuratorName}\"")} sconosciuto");
        public Label UnknownComposer(string composerName) => Label.Create($"Compositore{(string.IsNullOrEmpty(composerName) ? string.Empty : $" \"{composerName}\"")} sconosciuto");
        /// <summary>
        /// This message writes the accent as an apostrophe ("gia'"), unlike the accented "è" used
        /// in the next message.
        /// </summary>
        public Label AutocompositionAlreadyPerformed(string compositionName) => Label.Create($"Composizione{(string.IsNullOrEmpty(compositionName) ? string.Empty : $" \"{compositionName}\"")} gia' eseguita");
        /// <summary>
        /// Unlike the three messages above, this method declares its default on the class, so it
        /// can be called with no argument even through the concrete type.
        /// </summary>
        public Label ApplicationNotReference(string applicationName = "") => Label.Create($"L'applicazione{(string.IsNullOrEmpty(applicationName) ? string.Empty : $" \"{applicationName}\"")} non è quella di riferimento");

        /// <summary>
        /// Builds "Chiavi di impostazione mancanti:" followed by the keys separated by commas. The
        /// input must not be null, because the foreach would throw.
        /// </summary>
        public Label CompositionPartiallyPerformed(IEnumerable<string> unconfiguredSettings)
        {
            var sb = new StringBuilder();

            sb.Append("Chiavi di impostazione mancanti:");
            foreach (var setting in unconfiguredSettings)
            {
                // Appending a space, the key and a comma for each item leaves exactly one trailing
                // comma once at least one key has been written.
                sb.AppendFormat(" {0},", setting);
            }
            // For keys "A" and "B", this step turns "...mancanti: A, B," into "...mancanti: A, B".
            // When no keys were appended, it removes the colon instead, giving "Chiavi di
            // impostazione mancanti".
            sb.Remove(sb.Length - 1, 1);

            return Label.Create(sb);
        }

        public Label BasePathNotSpecified => Label.Create("Percorso base delle applicazioni da configurare non specificato");

        #endregion
    }
}
