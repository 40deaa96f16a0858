/*
 * Shows URL validation results in the shell's content area, bound to a view model built from the
 * results passed in.
 */
using System.Windows.Controls;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;
using Alreren.NetConfigurator.UI.ViewModels;

namespace Alreren.NetConfigurator.UI.Views
{
    /// <summary>
    /// Interaction logic for ResultValidationUrlView.xaml
    /// </summary>
    public partial class ResultValidationUrlView : UserControl, IChildView
    {
        public ResultValidationUrlView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the markup loads first, then binds a
        /// ResultValidationUrlViewModel over the results. The parameterless form sets no data
        /// context of its own.
        /// </summary>
        public ResultValidationUrlView(ResultValidationUrlCollection result) : this()
        {
            DataContext = new ResultValidationUrlViewModel(result);
        }
        
    }
}
