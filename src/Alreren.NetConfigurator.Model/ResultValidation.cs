/*
 * Generic validation result that pairs a target of reference type with an owner name, a validity
 * flag and a message. The shorter constructors chain to the four-argument one, which fills in the
 * defaults.
 */
namespace Alreren.NetConfigurator.Model
{
    /// <summary>
    /// The class constraint limits T to reference types.
    /// </summary>
    public class ResultValidation<T> where T : class
    {
        private string owner;
        private T target;
        private bool isValid;
        private string message;

        /// <summary>
        /// The two-argument form marks the result valid with an empty message. For example, ("app",
        /// x) gives IsValid true and Message "".
        /// </summary>
        public ResultValidation(string owner, T target) : this(owner, target, true, string.Empty)
        {
        }

        /// <summary>
        /// Takes validity from the caller but still sets an empty message, so Message is never null
        /// through these constructors unless null is passed explicitly.
        /// </summary>
        public ResultValidation(string owner, T target, bool isValid) : this(owner, target, isValid, string.Empty)
        {
        }

        public ResultValidation(string owner, T target, bool isValid, string message)
        {
            this.Owner = owner;
            this.Target = target;
            this.IsValid = isValid;
            this.Message = message;
        }

        public string Owner
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        public T Target
        {
            get { return this.target; }
            set { this.target = value; }
        }

        public bool IsValid
        {
            get { return this.isValid; }
            set { this.isValid = value; }
        }

        public string Message
        {
            get { return this.message; }
            set { this.message = value; }
        }
    }
}
