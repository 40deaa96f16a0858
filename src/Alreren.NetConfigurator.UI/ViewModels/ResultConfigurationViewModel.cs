/*
 * Backs the screen that lists configuration results and lets the user run HTTP validation over the
 * same root path. ExecuteValidationUrlCommand disables the form and starts an HttpValidator on a
 * background worker. On completion the shell's child becomes the URL validation result view and
 * the form is re-enabled. GoToHomeCommand returns to a fresh home view.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;
using Alreren.NetConfigurator.Engine.Validation;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    public class ResultConfigurationViewModel : ViewModelBase
    {
        /// <summary>
        /// The root path is kept so that the later validation run works on the same folder that was
        /// configured.
        /// </summary>
        public ResultConfigurationViewModel(ResultConfigurationCollection result, string rootPath)
        {
            Result = result;
            IsEnabled = true;
            RootPath = rootPath;
            OperationInProgress = false;
        }

        #region Fields
        private ResultConfigurationCollection _result;
        private bool _isEnabled;
        private string _resultMessage;
        private string _rootPath;
        private bool _operationInProgress;
        #endregion

        #region Commands
        private RelayCommand _executeValidationUrlCommand;
        public ICommand ExecuteValidationUrlCommand
        {
            get
            {
                return _executeValidationUrlCommand ?? (_executeValidationUrlCommand = new RelayCommand(p => ExecuteValidation()));
            }
        }

        private RelayCommand _goToHomeCommand;
        public ICommand GoToHomeCommand
        {
            get
            {
                return _goToHomeCommand ?? (_goToHomeCommand = new RelayCommand(GoToHome));
            }
        }
        #endregion 

        #region Properties
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public ResultConfigurationCollection Result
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

        public string ResultMessage
        {
            get
            {
                return _resultMessage;
            }
            set
            {
                _resultMessage = value;
                OnPropertyChanged("ResultMessage");
            }
        }

        public string RootPath
        {
            get
            {
                return _rootPath;
            }
            set
            {
                _rootPath = value;
                OnPropertyChanged("RootPath");
            }
        }

        public bool OperationInProgress
        {
            get
            {
                return _operationInProgress;
            }
            set
            {
                _operationInProgress = value;
                OnPropertyChanged("OperationInProgress");
            }
        }
        #endregion

        /// <summary>
        /// Replaces the shell's child view with a new home view; the command parameter is ignored.
        /// </summary>
        private void GoToHome(object o)
        {
            ViewModelLocator.SetChild(ViewRepository.Get.Home());
        }

        /// <summary>
        /// Busy state is set on the UI thread before the worker starts, and only the completion
        /// handler clears it.
        /// </summary>
        private void ExecuteValidation()
        {
            OperationInProgress = true;
            IsEnabled = false;
            var worker = new BackgroundWorker();
            worker.DoWork += ValidationWorkerDoWork;
            worker.RunWorkerCompleted += ValidationWorkerRunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        /// <summary>
        /// Runs off the UI thread. The root path stored at construction is the only input, and the
        /// validator's results are wrapped for display.
        /// </summary>
        private void ValidationWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = new ResultValidationUrlCollection(
                new HttpValidator(_rootPath)
                .Validate()
                );
        }

        /// <summary>
        /// Errors are shown with the message and type of the exception caught here. For a failure
        /// inside the validator, that is the TargetInvocationException raised by reading e.Result.
        /// The finally block restores the form in every case.
        /// </summary>
        private void ValidationWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ViewModelLocator.SetChild(ViewRepository.Get.ResultValidationUrl(e.Result as ResultValidationUrlCollection));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().Name, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            finally
            {
                OperationInProgress = false;
                IsEnabled = true;
            }
        }
    }
}
