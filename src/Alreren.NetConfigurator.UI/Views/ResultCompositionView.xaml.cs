/*
 * Shows composition results. The parameterless constructor only loads the markup; the other one
 * chains to it first, so the controls exist before their data context, a
 * ResultCompositionViewModel over the given results, is set.
 */
using System.Windows.Controls;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;
using Alreren.NetConfigurator.UI.ViewModels;

namespace Alreren.NetConfigurator.UI.Views
{
    public partial class ResultCompositionView : UserControl, IChildView
    {
        public ResultCompositionView()
        {
            InitializeComponent();
        }

        public ResultCompositionView(ResultConfigurationCollection result) : this()
        {
            DataContext = new ResultCompositionViewModel(result);
        }
    }
}
