/*
 * Shows the catalogue-file check results; the parameterised constructor runs InitializeComponent
 * through this() and then sets a view model built from the results as DataContext.
 */
using System.Windows.Controls;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;
using Alreren.NetConfigurator.UI.ViewModels;

namespace Alreren.NetConfigurator.UI.Views
{
    public partial class ResultValidationFileView : UserControl, IChildView
    {
        public ResultValidationFileView()
        {
            InitializeComponent();
        }

        public ResultValidationFileView(ResultValidationFileCollection result) : this()
        {
            DataContext = new ResultValidationFileViewModel(result);
        }
    }
}
