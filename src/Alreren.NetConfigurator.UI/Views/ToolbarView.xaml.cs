/*
 * Toolbar view that, when created, binds itself to a new ToolbarViewModel that supplies its
 * settings command.
 */
using System.Windows.Controls;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.ViewModels;

namespace Alreren.NetConfigurator.UI.Views
{
    /// <summary>
    /// Interaction logic for ToolbarView.xaml
    /// </summary>
    public partial class ToolbarView : UserControl, IShellView
    {
        public ToolbarView()
        {
            InitializeComponent();
            DataContext = new ToolbarViewModel();
        }
    }
}
