using System.Windows.Controls;

namespace Alreren.NetConfigurator.UI.Controls
{
    /// <summary>
    /// A content control that can lay other content over its own.
    /// </summary>
    public class AdornedControl : ContentControl
    {
    }
}
