/*
 * Backs the view shown when the configuration file check fails. It exposes the failed results, a
 * flag for showing the auto-composition control, and two commands that switch the shell back to a
 * new Home view.
 */
using System.Windows.Forms;
using System.Windows.Input;
using Alreren.NetConfigurator.Globalization;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    public class ResultValidationFileViewModel : ViewModelBase
    {
        #region Implements

        private RelayCommand _executeAutoCompositionCommand;
        private RelayCommand _goToHomeCommand;
        private ResultValidationFileCollection _result;
        private bool _autocompositionVisibility;

        #endregion

        public ResultValidationFileViewModel(ResultValidationFileCollection result)
        {
            // The flag is written to the field directly, so no change event fires during
            // construction.
            _autocompositionVisibility = IsAutocompositionVisible();
            Result = result;
        }

        public bool AutocompositionVisibility
        {
            get { return _autocompositionVisibility; }
            set
            {
                _autocompositionVisibility = value;
                // Raised so that bindings read the flag again after it changes.
                OnPropertyChanged("AutocompositionVisibility");
            }
        }

        public ICommand ExecuteAutoCompositionCommand
        {
            get
            {
                // Built on first read and reused afterwards; the lambda ignores the command
                // parameter.
                return _executeAutoCompositionCommand ?? (_executeAutoCompositionCommand =
                    new RelayCommand(param => ExecuteAutoComposition()));
            }
        }

        public ICommand GoToHomeCommand
        {
            get { return _goToHomeCommand ?? (_goToHomeCommand = new RelayCommand(GoToHome)); }
        }

        public ResultValidationFileCollection Result
        {
            get { return _result; }
            set
            {
                _result = value;
                OnPropertyChanged("Result");
            }
        }

        #region Helpers

        private void ExecuteAutoComposition()
        {
            // The folder dialog's prompt text comes from the labels for the current language.
            var dialog = new FolderBrowserDialog { Description = Labeler.Get.ChooseApplicationsPathToAutoCompose.ToString() };
            // Only an OK answer leaves this view; cancelling or closing the dialog keeps the
            // results on screen.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ViewModelLocator.SetChild(Common.ViewRepository.Get.Home());
            }
        }

        private void GoToHome(object o)
        {
            // Makes the same switch to a new Home view, without asking for a folder.
            ViewModelLocator.SetChild(Common.ViewRepository.Get.Home());
        }

        private bool IsAutocompositionVisible()
        {
            return false;
        }

        #endregion
    }
}
