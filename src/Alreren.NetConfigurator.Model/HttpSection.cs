/*
 * Lists the four sections an HTTP configuration identity can fall under. Aspnet comes first, so it
 * is the default value.
 */
namespace Alreren.NetConfigurator.Model
{
    public enum HttpSection
    {
        Aspnet,
        Java,
        Exceptions,
        Overrides
    }
}
