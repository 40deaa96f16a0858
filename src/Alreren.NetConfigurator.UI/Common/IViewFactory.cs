using Alreren.NetConfigurator.UI.Model;

namespace Alreren.NetConfigurator.UI.Common
{
    /// <summary>
    /// Builds the views that the shell shows; ViewRepository hands out the one in use.
    /// </summary>
    public interface IViewFactory
    {
        IShellView Header();

        IChildView Home();

        IChildView ResultComposition(ResultConfigurationCollection result);

        IChildView ResultConfiguration(ResultConfigurationCollection result, string rootPath);

        IChildView ResultValidationUrl(ResultValidationUrlCollection result);

        IChildView ResultValidationFile(ResultValidationFileCollection result);

        IShellView Toolbar();
    }
}
