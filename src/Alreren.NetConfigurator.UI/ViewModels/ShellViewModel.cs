/*
 * Backs the main window. The header and toolbar views are created once in the constructor.
 * ChildView is the replaceable content area, and assigning it raises change notification so the
 * window shows the new view.
 */
using System.Windows;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Util;

namespace Alreren.NetConfigurator.UI.ViewModels
{
    public class ShellViewModel : ViewModelBase
    {
        public IShellView HeaderView { get; private set; }

        public IShellView ToolbarView { get; private set; }

        public ShellViewModel()
        {
            HeaderView = ViewRepository.Get.Header();
            ToolbarView = ViewRepository.Get.Toolbar();
        }

        private IChildView _childView;
        public IChildView ChildView
        {
            get
            {
                return _childView;
            }
            set
            {
                _childView = value;
                OnPropertyChanged("ChildView");
            }
        }
    }
}
