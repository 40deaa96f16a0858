/*
 * Gives all callers one shared view factory, created once in the static constructor and exposed
 * through Get.
 */
namespace Alreren.NetConfigurator.UI.Common
{
    public class ViewRepository
    {
        private static readonly IViewFactory _get;

        public static IViewFactory Get
        {
            get { return _get; }
        }

        static ViewRepository()
        {
            _get = GetFactory();
        }

        private static IViewFactory GetFactory()
        {
            return new ViewFactory();
        }
    }
}
