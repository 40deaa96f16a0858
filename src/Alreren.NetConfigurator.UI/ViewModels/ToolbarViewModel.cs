/*
 * Gives the toolbar a settings command that passes its command parameter to
 * StarterProcess.OpenFile.
 */
using System;
using System.Windows;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Util;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    public class ToolbarViewModel : ViewModelBase
    {
        #region Implements

        private RelayCommand _showSettingsCommand;

        #endregion

        #region Properties

        public System.Windows.Input.ICommand ShowSettings
        {
            get
            {
                return _showSettingsCommand ?? (_showSettingsCommand =
                           new RelayCommand(Show));
            }
        }

        #endregion

        #region Helpers

        private static void Show(object o)
        {
            try
            {
                // The parameter is cast to string; a non-string value throws here and is caught
                // below like any other failure to open.
                StarterProcess.OpenFile((string) o);
            }
            catch (Exception e)
            {
                // Errors go to a message box titled with the exception's type name, so no
                // exception escapes the command.
                MessageBox.Show(e.Message, e.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #endregion
    }
}
