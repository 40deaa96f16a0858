/*
 * Declares every localized message the application can ask for, as Label-returning properties for
 * fixed text and as methods for text that embeds paths, names, counts or percentages. Labeler.Get
 * hands out one implementation of this interface chosen by language code. Any member added here
 * must be added to all three language classes.
 */
using System.Collections.Generic;

namespace Alreren.NetConfigurator.Globalization
{
    /// <summary>
    /// Every member returns a Label, so callers choose between plain text through ToString and
    /// coded text through WithCode.
    /// </summary>
    public interface ILabeler
    {
        #region Etichette

        Label BackupFiles { get; }
        Label ApplicationsFile { get; }
        Label ConfigurationsFile { get; }
        Label ConfigurationFile { get; }
        Label ChooseApplicationsPathToConfigure { get; }
        Label ChooseApplicationsPathToCompose { get; }
        Label ChooseApplicationsPathToAutoCompose { get; }
        Label RunConfiguration { get; }
        Label RunComposition { get; }
        Label GoToHome { get; }
        Label ValidateUrl { get; }
        Label Application { get; }
        Label Configuration { get; }
        Label Composition { get; }
        Label Outcome { get; }
        Label Message { get; }
        Label Url { get; }
        Label ConfigurationMode { get; }
        Label CompositionMode { get; }
        Label InvalidURI { get; }
        Label RunAutoComposition { get; }
        Label SuccessfulConfiguration { get; }
        Label SuccessfulComposition { get; }
        Label SuccessfulValidation { get; }
        /// <summary>
        /// These three methods receive a whole-number percentage and put it in parentheses after
        /// the message.
        /// </summary>
        Label PartialConfiguration(int percentage);
        Label PartialComposition(int percentage);
        Label PartialValidation(int percentage);
        Label ConfigurationNotPerformed { get; }
        Label CompositionNotPerformed { get; }
        Label ValidationNotPerformed { get; }

        Label OperationNotExecutable { get; }
        Label DirectoryNotFound { get; }
        Label FileNotFound(string fullPath);
        /// <summary>
        /// The four overloads add detail step by step: none, the directory, the file and directory,
        /// then the file with a root path and folder name joined by an ellipsis.
        /// </summary>
        Label FileNotFoundInDirectory();
        Label FileNotFoundInDirectory(string path);
        Label FileNotFoundInDirectory(string file, string path);
        Label FileNotFoundInDirectory(string file, string rootPath, string folderName);
        Label FirstFileConfiguredSuccessfully(string path, int count);
        /// <summary>
        /// These empty-string defaults are the ones that apply when callers reach the labelers
        /// through Labeler.Get. An empty or null name produces the unnamed form of the message.
        /// </summary>
        Label UnknownConfigurator(string configuratorName = "");
        Label UnknownComposer(string composerName = "");
        Label AutocompositionAlreadyPerformed(string compositionName = "");
        Label ApplicationNotReference(string applicationName = "");
        /// <summary>
        /// The keys are listed in enumeration order, separated by commas. An empty sequence still
        /// produces the heading text, without its colon.
        /// </summary>
        Label CompositionPartiallyPerformed(IEnumerable<string> unconfiguredSettings);
        Label BasePathNotSpecified { get; }

        #endregion
    }
}
