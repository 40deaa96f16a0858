namespace Alreren.NetConfigurator.Common
{
    /// <summary>
    /// A result row that carries an outcome and its message.
    /// </summary>
    public interface IValidatable
    {
        bool IsValid { get; }

        string Message { get; }
    }
}
