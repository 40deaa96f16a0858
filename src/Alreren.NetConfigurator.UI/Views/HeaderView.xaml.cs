/*
 * Header part of the shell: its code-behind only loads the markup and binds it to a new
 * HeaderViewModel, which reads product and OS details when created.
 */
using System.Windows.Controls;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.ViewModels;

namespace Alreren.NetConfigurator.UI.Views
{
    public partial class HeaderView : UserControl, IShellView
    {
        public HeaderView()
        {
            InitializeComponent();
            DataContext = new HeaderViewModel();
        }
    }
}
