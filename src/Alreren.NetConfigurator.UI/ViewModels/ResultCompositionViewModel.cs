/*
 * Backs the composition results view. It exposes the result collection for binding and a command
 * that returns the shell to a fresh Home view.
 */
using System.Windows.Input;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    /// <summary>
    /// ResultCompositionViewModel.cs
    /// </summary>
    public class ResultCompositionViewModel : ViewModelBase
    {
        #region Implements

        private RelayCommand _goToHomeCommand;
        private ResultConfigurationCollection _result;

        #endregion

        public ResultCompositionViewModel(ResultConfigurationCollection result)
        {
            Result = result;
        }

        public ICommand GoToHomeCommand
        {
            // Built on first read and reused afterwards; with no predicate, the command is always
            // enabled.
            get { return _goToHomeCommand ?? (_goToHomeCommand = new RelayCommand(GoToHome)); }
        }

        public ResultConfigurationCollection Result
        {
            get { return _result; }
            set
            {
                _result = value;
                // Notifies bindings so the view picks up a replaced collection.
                OnPropertyChanged("Result");
            }
        }

        #region Helpers

        private void GoToHome(object o)
        {
            // Builds a new Home view on each call rather than reusing one.
            ViewModelLocator.SetChild(Common.ViewRepository.Get.Home());
        }

        #endregion
    }
}
