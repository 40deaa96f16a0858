/*
 * Keeps one lazily created ShellViewModel for the whole app and lets any code swap its child view.
 */
using Alreren.NetConfigurator.UI.ViewModels;

namespace Alreren.NetConfigurator.UI.Common
{
    public static class ViewModelLocator
    {
        #region Fields

        private static ShellViewModel _shellViewModel;

        #endregion

        #region Properties

        public static ShellViewModel ShellViewModel
        {
            get { return _shellViewModel ?? (_shellViewModel = new ShellViewModel()); }
        }

        #endregion

        public static void SetChild(IChildView view)
        {
            // ShellViewModel must have been read at least once before this call; until then the
            // field is still null.
            _shellViewModel.ChildView = view;
        }
    }
}
