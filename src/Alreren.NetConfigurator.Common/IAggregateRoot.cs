namespace Alreren.NetConfigurator.Common
{
    /// <summary>
    /// A component that Container builds from the program's settings; the managers reset each one
    /// before a run.
    /// </summary>
    public interface IAggregateRoot
    {
        /// <summary>
        /// Clears the state left by an earlier run.
        /// </summary>
        void Reset();
    }
}
