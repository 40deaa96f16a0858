using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Util;
using OSInfo = Alreren.NetConfigurator.UI.Util.OSInfo;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    /// <summary>
    /// Header view model: exposes product and OS details for the header and a command that offers
    /// to close the application.
    /// </summary>
    public class HeaderViewModel : ViewModelBase
    {
        public HeaderViewModel()
        {
            // IsToolbarVisible always returns false, so the toolbar starts collapsed; assigned to
            // the field to skip the change notification during construction.
            _toolbarVisibility = IsToolbarVisible();
            SetProductInformation();
            SetOSInformation();
        }

        public string ProductName { get; private set; }
        public string ProductVersion { get; private set; }
        public string OSPlatformVersion { get; private set; }
        public string OSVersionDetails { get; private set; }

        /// <summary>Initializes the commands needed in the Header view</summary>
        private RelayCommand _updateCommand;
        public ICommand Update
        {
            get
            {
                // The command is created on first access and then reused, so bindings always see
                // the same instance.
                return _updateCommand ?? (_updateCommand = new RelayCommand(PromptToUpdate));
            }
        }

        private bool _toolbarVisibility;
        public bool ToolbarVisibility
        {
            get
            {
                return _toolbarVisibility;
            }
            set
            {
                _toolbarVisibility = value;
                OnPropertyChanged("ToolbarVisibility");
            }
        }

        /// <summary>Checks if the toolbar is visible or collapsed</summary>
        /// <returns>True when visible, false when collapsed</returns>
        private static bool IsToolbarVisible()
        {
            // Fixed at false: no condition is checked.
            return false;
        }

        /// <summary>Prompts users to update by displaying a MessageBox
        /// and runs the update when the user confirms</summary>
        /// <param name="o">Ignored</param>
        private void PromptToUpdate(object o)
        {
            // The dialog is modal, so the toolbar is only hidden after the user answers.
            MessageBoxResult result = MessageBox.Show("A new update is available. Want to upgrade?", "", MessageBoxButton.YesNo, MessageBoxImage.Question);

            //When Yes, run the update; then close the update panel
            if (result == MessageBoxResult.Yes)
                RunUpdate();
            // Runs on both answers, so the panel closes even when the user declines.
            ToolbarVisibility = false;
        }

        /// <summary>Exits the current application.</summary>
        private void RunUpdate()
        {
            // Shutdown ends the whole application; nothing after this in PromptToUpdate matters
            // once it returns.
            Application.Current.Shutdown();
        }

        private void SetProductInformation()
        {
            ProductName = GetProductName();
            ProductVersion = GetAssemblyVersion();
        }

        private void SetOSInformation()
        {
            // Example: Caption "Windows 10 Pro" and architecture "64-bit" give "Windows 10 Pro
            // 64-bit".
            OSPlatformVersion = string.Format("{0} {1}", OSInfo.Caption, OSInfo.OSArchitecture);
            OSVersionDetails = string.Format("v{0}", OSInfo.Version);
        }

        /// <summary> Retrieves the product name from the current assembly. </summary>
        /// <returns> string assembly information </returns>
        private static string GetProductName()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Uses the assembly simple name, not a product attribute, so renaming the assembly
            // changes the shown name.
            return assembly.GetName().Name;
        }

        private static string GetAssemblyVersion()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            return string.Format("v{0}", assembly.GetName().Version);
        }
    }
}
