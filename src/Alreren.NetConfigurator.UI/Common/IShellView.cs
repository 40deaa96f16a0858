namespace Alreren.NetConfigurator.UI.Common
{
    /// <summary>
    /// A view that stays in the shell for its whole life, such as the header and the toolbar.
    /// </summary>
    public interface IShellView
    {
    }
}
