/*
 * Drives the home screen, where the user picks a root folder, chooses between configuration and
 * composition mode and runs the chosen engine on a background worker. ExecuteConfigurationCommand
 * is enabled only while RootPath names an existing directory, and Configure dispatches to
 * whichever mode flag is set. Each run sets OperationInProgress and clears IsEnabled before its
 * worker starts. The matching completion handler restores both flags and replaces the shell's
 * child view with a result view built from the engine's output. Errors from the worker or from
 * building the result view appear in an error message box.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Alreren.NetConfigurator.Globalization;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.Exceptions;
using Alreren.NetConfigurator.UI.Model;
using Composer = Alreren.NetConfigurator.Engine.CompositionManager;
using DirectoryNotFoundException = Alreren.NetConfigurator.Exceptions.DirectoryNotFoundException;
using Configurator = Alreren.NetConfigurator.Engine.ConfigurationManager;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    public class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Setting IsConfiguration to true fills ConfigMode and both tool tips with the
        /// configuration labels. The later IsComposition = false leaves those labels alone, because
        /// a false value loads no labels and the two flags already differ.
        /// </summary>
        public HomeViewModel()
        {
            IsEnabled = true;
            IsBackup = true;
            IsConfigModeExpanded = false;
            IsConfiguration = true;
            IsComposition = false;
            Configuration = Labeler.Get.Configuration.ToString();
            Composition = Labeler.Get.Composition.ToString();

            OperationInProgress = false;
        }

        #region Fields
        private bool _isEnabled;
        private string _rootPath;
        private bool _isBackup;
        private bool _isConfigModeExpanded;
        private bool _isConfiguration;
        private bool _isComposition;
        private string _configuration;
        private string _composition;
        private string _configMode;
        private bool _operationInProgress;
        #endregion

        #region Commands
        private RelayCommand _browseCommand;
        public ICommand BrowseCommand
        {
            get
            {
                return _browseCommand ?? (_browseCommand = new RelayCommand(p => Browse()));
            }
        }

        private RelayCommand _executeConfigurationCommand;
        public ICommand ExecuteConfigurationCommand
        {
            get
            {
                return _executeConfigurationCommand ?? (_executeConfigurationCommand = new RelayCommand(p => Configure(), p => IsValidRootPath()));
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

        public bool IsBackup
        {
            get
            {
                return _isBackup;
            }
            set
            {
                _isBackup = value;
                OnPropertyChanged("IsBackup");
            }
        }

        public bool IsConfigModeExpanded
        {
            get
            {
                return _isConfigModeExpanded;
            }
            set
            {
                _isConfigModeExpanded = value;
                OnPropertyChanged("IsConfigModeExpanded");
            }
        }

        /// <summary>
        /// The two mode flags are kept opposite: when a new value makes them equal, the other flag
        /// is set to its negation, which recurses once into that setter. Example: with
        /// configuration true and composition false, setting IsConfiguration = false makes both
        /// false, so IsComposition becomes true and loads the composition labels. Inside that call
        /// the flags differ, so the recursion stops there.
        /// </summary>
        public bool IsConfiguration
        {
            get
            {
                return _isConfiguration;
            }
            set
            {
                if (value)
                {
                    ConfigMode = Labeler.Get.ConfigurationMode.ToString();
                    ChooseApplicationPathToolTip = Labeler.Get.ChooseApplicationsPathToConfigure.ToString();
                    RunConfigurationToolTip = Labeler.Get.RunConfiguration.ToString();
                }
                _isConfiguration = value;
                if (_isConfiguration == _isComposition) IsComposition = !_isConfiguration;
                OnPropertyChanged("IsConfiguration");
            }
        }

        /// <summary>
        /// Mirror of IsConfiguration using the composition labels; labels change only when a flag
        /// is set to true.
        /// </summary>
        public bool IsComposition
        {
            get
            {
                return _isComposition;
            }
            set
            {
                if (value)
                {
                    ConfigMode = Labeler.Get.CompositionMode.ToString();
                    ChooseApplicationPathToolTip = Labeler.Get.ChooseApplicationsPathToCompose.ToString();
                    RunConfigurationToolTip = Labeler.Get.RunComposition.ToString();
                }
                _isComposition = value;
                if (_isComposition == _isConfiguration) IsConfiguration = !_isComposition;
                OnPropertyChanged("IsComposition");
            }
        }

        public string Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                _configuration = value;
                OnPropertyChanged("Configuration");
            }
        }

        public string Composition
        {
            get
            {
                return _composition;
            }
            set
            {
                _composition = value;
                OnPropertyChanged("Composition");
            }
        }

        public string ConfigMode
        {
            get
            {
                return _configMode;
            }
            set
            {
                _configMode = value;
                OnPropertyChanged("ConfigMode");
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
        /// Busy state is set on the UI thread before the worker starts. Only the completion handler
        /// clears it again, whether the run succeeds or fails.
        /// </summary>
        private void ExecuteConfiguration()
        {
            OperationInProgress = true;
            IsEnabled = false;
            var worker = new BackgroundWorker();
            worker.DoWork += ConfigurationWorkerDoWork;
            worker.RunWorkerCompleted += ConfigurationWorkerRunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }
         
        /// <summary>
        /// Runs on a worker thread. The directory is checked again because it may have gone since
        /// the command's can-execute test. The engine's results are adapted into the UI collection
        /// here, off the UI thread.
        /// </summary>
        private void ConfigurationWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            if (Directory.Exists(RootPath))
            {
                e.Result = new ResultConfigurationCollection(
                    Configurator
                        .Setup(RootPath, IsBackup)
                        .Configure()
                    );
            }
            else
            {
                throw new DirectoryNotFoundException();
            }
        }

        /// <summary>
        /// Reading e.Result rethrows any exception from DoWork wrapped in a
        /// TargetInvocationException, so the catch reports the inner exception's message and type
        /// name rather than the wrapper's. On success the shell shows the configuration result
        /// view, built from the results together with the root path. The finally block re-enables
        /// the form on both paths.
        /// </summary>
        private void ConfigurationWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ViewModelLocator
                    .SetChild(
                        ViewRepository
                            .Get.ResultConfiguration(e.Result as ResultConfigurationCollection, _rootPath)
                    );
            }
            catch (Exception ex)
            {
                string message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                System.Windows.MessageBox.Show(message, (ex.InnerException ?? ex).GetType().Name, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            finally
            {
                OperationInProgress = false;
                IsEnabled = true;
            }
        }
        
        private void ExecuteComposition()
        {
            OperationInProgress = true;
            IsEnabled = false;
            var worker = new BackgroundWorker();
            worker.DoWork += CompositionWorkerDoWork;
            worker.RunWorkerCompleted += CompositionWorkerRunWorkerCompleted;
            worker.RunWorkerAsync(this);
        }

        /// <summary>
        /// Same flow as ConfigurationWorkerDoWork, but it runs the composition engine, whose
        /// results are adapted into the same collection type.
        /// </summary>
        private void CompositionWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            if (Directory.Exists(RootPath))
            {
                e.Result = new ResultConfigurationCollection(
                    Composer
                        .Setup(RootPath, IsBackup)
                        .Compose()
                    );
            }
            else
            {
                throw new DirectoryNotFoundException();
            }
        }

        /// <summary>
        /// Error handling matches the configuration handler, and the composition result view
        /// receives only the results, not the root path.
        /// </summary>
        private void CompositionWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                ViewModelLocator.SetChild(ViewRepository.Get.ResultComposition(e.Result as ResultConfigurationCollection));
            }
            catch (Exception ex)
            {
                string message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                System.Windows.MessageBox.Show(message, (ex.InnerException ?? ex).GetType().Name, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            finally
            {
                OperationInProgress = false;
                IsEnabled = true;
            }
        }

        /// <summary>
        /// The dialog's description reuses the current mode's path tool tip. Cancelling the dialog
        /// leaves RootPath unchanged.
        /// </summary>
        private void Browse()
        {
            var dialog = new FolderBrowserDialog { Description = ChooseApplicationPathToolTip };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RootPath = dialog.SelectedPath;
            }
        }
        
        /// <summary>
        /// At most one branch runs, because the mode setters keep the two flags opposite.
        /// </summary>
        private void Configure()
        {
            if (_isConfiguration) ExecuteConfiguration();
            if (_isComposition) ExecuteComposition();
        }

        /// <summary>
        /// Can-execute test for the run command: a folder that is unset or missing disables the
        /// command, since Directory.Exists returns false for null.
        /// </summary>
        private bool IsValidRootPath()
        {
            return Directory.Exists(_rootPath);
        }
    }
}
