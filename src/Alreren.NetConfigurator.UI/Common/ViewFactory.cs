/*
 * Builds the application's views on request. Each method creates a fresh view, passes along any
 * result collection or root path, and returns it as a shell view (header, toolbar) or as a child
 * view that the shell swaps into its content area.
 */
using Alreren.NetConfigurator.UI.Model;
using Alreren.NetConfigurator.UI.Views;

namespace Alreren.NetConfigurator.UI.Common
{
    public class ViewFactory : IViewFactory
    {
        public IShellView Header()
        {
            return new HeaderView();
        }

        public IChildView Home()
        {
            return new HomeView();
        }

        public IChildView ResultComposition(ResultConfigurationCollection result)
        {
            return new ResultCompositionView(result);
        }

        /// <summary>
        /// The root path is only handed to the view's constructor; nothing is kept in the factory.
        /// </summary>
        public IChildView ResultConfiguration(ResultConfigurationCollection result, string rootPath)
        {
            return new ResultConfigurationView(result, rootPath);
        }

        public IChildView ResultValidationUrl(ResultValidationUrlCollection result)
        {
            return new ResultValidationUrlView(result);
        }

        public IChildView ResultValidationFile(ResultValidationFileCollection result)
        {
            return new ResultValidationFileView(result);
        }

        public IShellView Toolbar()
        {
            return new ToolbarView();
        }
    }
}
