/*
 * Holds the URL validation results shown after a validation run and offers a command back to the
 * home screen. Result raises change notification, so assigning a new collection refreshes the
 * bindings.
 */
using System.Windows.Input;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    public class ResultValidationUrlViewModel : ViewModelBase
    {
        private RelayCommand _goToHomeCommand;
        private ResultValidationUrlCollection _result;

        public ResultValidationUrlViewModel(ResultValidationUrlCollection result)
        {
            Result = result;
        }
        
        public ICommand GoToHomeCommand
        {
            get
            {
                return _goToHomeCommand ?? (_goToHomeCommand = new RelayCommand(GoToHome));
            }
        }

        public ResultValidationUrlCollection Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
                OnPropertyChanged("Result");
            }
        }

        /// <summary>
        /// Swaps the shell's child view for a new home view; the parameter is ignored.
        /// </summary>
        private void GoToHome(object o)
        {
            ViewModelLocator.SetChild(ViewRepository.Get.Home());
        }
        
    }
}
