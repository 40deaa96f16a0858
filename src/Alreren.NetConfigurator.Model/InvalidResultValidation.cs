/*
 * A failed validation result: it always sets IsValid to false and Owner to empty, keeping only the
 * target and the message.
 */
namespace Alreren.NetConfigurator.Model
{
    public class InvalidResultValidation<T> : ResultValidation<T> where T : class
    {
        public InvalidResultValidation(T target, string message) : base(string.Empty, target, false, message)
        {
        }
    }
}
