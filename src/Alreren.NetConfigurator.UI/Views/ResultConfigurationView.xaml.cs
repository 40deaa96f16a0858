using System.Windows.Controls;
using Alreren.NetConfigurator.UI.Common;
using Alreren.NetConfigurator.UI.Model;
using Alreren.NetConfigurator.UI.ViewModels;

namespace Alreren.NetConfigurator.UI.Views
{
    public partial class ResultConfigurationView : UserControl, IChildView
    {
        /// <summary>
        /// Without arguments no view model is attached.
        /// </summary>
        public ResultConfigurationView()
        {
            InitializeComponent();
        }

        public ResultConfigurationView(ResultConfigurationCollection result, string rootPath) : this()
        {
            // The root path stays with the view model, which checks the web addresses under it.
            DataContext = new ResultConfigurationViewModel(result, rootPath);
        }
    }
}
