namespace Alreren.NetConfigurator.UI.Common
{
    /// <summary>
    /// A screen that the shell shows in its main area, one at a time.
    /// </summary>
    public interface IChildView
    {
    }
}
