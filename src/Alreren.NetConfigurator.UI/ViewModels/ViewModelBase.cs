using System;
using System.ComponentModel;
using System.Diagnostics;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    /// <summary>
    /// Implements INotifyPropertyChange
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Implements

        private string _isBackupLabel;
        private string _applicationFilesToolTip;
        private string _configurationFilesToolTip;
        private string _chooseApplicationPathToolTip;
        private string _runConfigurationToolTip;
        private string _runAutoCompositionToolTip;
        private string _goToHomeToolTip;
        private string _validateUrlToolTip;
        private string _applicationColumnName;
        private string _configurationColumnName;
        private string _configurationFileColumnName;
        private string _outcomeColumnName;
        private string _messageColumnName;
        private string _urlColumnName;

        #endregion

        protected ViewModelBase()
        {
            SetLabels();
        }

        protected ViewModelBase(bool throwOnInvalidPropertyName)
        {
            ThrowOnInvalidPropertyName = throwOnInvalidPropertyName;
        }

        #region DisplayName

        /// <summary>
        /// Returns the user-friendly name of this object.
        /// Child classes can set this property to a new value.
        /// A derived class can override this property to make it notify,
        /// that the property value has changed.
        /// </summary>
        public virtual string DisplayName { get; set; }

        #endregion

        #region Debugging Aides

        /// <summary>
        /// Warns the developer if this object does not have
        /// a public property with the specified name. This
        /// method does not exist in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = string.Format("Invalid property name: {0}", propertyName);
                if (ThrowOnInvalidPropertyName)
                {
                    throw new Exception(msg);
                }
                Debug.Fail(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown, or if a Debug.Fail() is used
        /// when an invalid property name is passed to the VerifyPropertyName method.
        /// The default value is false, but subclasses used by unit tests might 
        /// override this property's getter to return true.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }

        #endregion // Debugging Aides

        #region Properties

        public virtual string IsBackupLabel
        {
            get { return _isBackupLabel; }
            set
            {
                _isBackupLabel = value;
                OnPropertyChanged("IsBackupLabel");
            }
        }

        public virtual string ApplicationFilesToolTip
        {
            get { return _applicationFilesToolTip; }
            set
            {
                _applicationFilesToolTip = value;
                OnPropertyChanged("ApplicationFilesToolTip");
            }
        }

        public virtual string ConfigurationFilesToolTip
        {
            get { return _configurationFilesToolTip; }
            set
            {
                _configurationFilesToolTip = value;
                OnPropertyChanged("ConfigurationFilesToolTip");
            }
        }

        public virtual string ChooseApplicationPathToolTip
        {
            get { return _chooseApplicationPathToolTip; }
            set
            {
                _chooseApplicationPathToolTip = value;
                OnPropertyChanged("ChooseApplicationPathToolTip");
            }
        }

        public virtual string RunConfigurationToolTip
        {
            get { return _runConfigurationToolTip; }
            set
            {
                _runConfigurationToolTip = value;
                OnPropertyChanged("RunConfigurationToolTip");
            }
        }

        public virtual string RunAutoCompositionToolTip
        {
            get { return _runAutoCompositionToolTip; }
            set
            {
                _runAutoCompositionToolTip = value;
                OnPropertyChanged("RunAutoCompositionToolTip");
            }
        }

        public virtual string GoToHomeToolTip
        {
            get { return _goToHomeToolTip; }
            set
            {
                _goToHomeToolTip = value;
                OnPropertyChanged("GoToHomeToolTip");
            }
        }

        public virtual string ValidateUrlToolTip
        {
            get { return _validateUrlToolTip; }
            set
            {
                _validateUrlToolTip = value;
                OnPropertyChanged("ValidateUrlToolTip");
            }
        }

        public virtual string ApplicationColumnName
        {
            get { return _applicationColumnName; }
            set
            {
                _applicationColumnName = value;
                OnPropertyChanged("ApplicationColumnName");
            }
        }

        public virtual string ConfigurationColumnName
        {
            get { return _configurationColumnName; }
            set
            {
                _configurationColumnName = value;
                OnPropertyChanged("ConfigurationColumnName");
            }
        }

        public virtual string ConfigurationFileColumnName
        {
            get { return _configurationFileColumnName; }
            set
            {
                _configurationFileColumnName = value;
                OnPropertyChanged("ConfigurationFileColumnName");
            }
        }

        public virtual string OutcomeColumnName
        {
            get { return _outcomeColumnName; }
            set
            {
                _outcomeColumnName = value;
                OnPropertyChanged("OutcomeColumnName");
            }
        }

        public virtual string MessageColumnName
        {
            get { return _messageColumnName; }
            set
            {
                _messageColumnName = value;
                OnPropertyChanged("MessageColumnName");
            }
        }

        public virtual string UrlColumnName
        {
            get { return _urlColumnName; }
            set
            {
                _urlColumnName = value;
                OnPropertyChanged("UrlColumnName");
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            VerifyPropertyName(propertyName);

            if (PropertyChanged != null)
            {
                // https://docs.microsoft.com/en-us/dotnet/api/system.componentmodel.propertychangedeventargs?view=netframework-4.8
                var e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }

        #endregion // INotifyPropertyChanged Members
        #region IDisposable Members

        /// <summary>
        /// Invoked when this object is being removed from the application
        /// and will be subject to garbage collection.
        /// </summary>
        public void Dispose()
        {
            OnDispose();
        }

        /// <summary>
        /// Child classes can override this method to perform
        /// clean-up logic, such as removing event handlers.
        /// </summary>
        protected virtual void OnDispose()
        {
        }

        #if DEBUG

        /// <summary>
        /// Useful for ensuring that ViewModel objects are properly garbage collected.
        /// </summary>
        ~ViewModelBase()
        {
            string msg = string.Format("{0} ({1}) ({2}) Finalized", GetType().Name, DisplayName, GetHashCode());
            Debug.WriteLine(msg);
        }
        #endif

        #endregion // IDisposable Members

        #region Helpers

        protected void SetLabels()
        {
            IsBackupLabel = Labeler.Get.BackupFiles.ToString();
            ApplicationFilesToolTip = Labeler.Get.ApplicationsFile.ToString();
            ConfigurationFilesToolTip = Labeler.Get.ConfigurationsFile.ToString();
            ChooseApplicationPathToolTip = Labeler.Get.ChooseApplicationsPathToConfigure.ToString();
            RunConfigurationToolTip = Labeler.Get.RunConfiguration.ToString();
            GoToHomeToolTip = Labeler.Get.GoToHome.ToString();
            ValidateUrlToolTip = Labeler.Get.ValidateUrl.ToString();
            ApplicationColumnName = Labeler.Get.Application.ToString();
            ConfigurationColumnName = Labeler.Get.Configuration.ToString();
            ConfigurationFileColumnName = Labeler.Get.ConfigurationFile.ToString();
            OutcomeColumnName = Labeler.Get.Outcome.ToString();
            MessageColumnName = Labeler.Get.Message.ToString();
            UrlColumnName = Labeler.Get.Url.ToString();
            RunAutoCompositionToolTip = Labeler.Get.RunAutoComposition.ToString();
        }

        #endregion
    }
}
