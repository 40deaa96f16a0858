using System.Collections.Generic;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.Common
{
    /// <summary>
    /// Checks a set of targets and gives one result for each.
    /// </summary>
    /// <typeparam name="T">The kind of target that is checked</typeparam>
    public interface IValidation<T> : IAggregateRoot where T : class
    {
        /// <summary>
        /// Runs the check.
        /// </summary>
        /// <returns>The results of the check</returns>
        List<ResultValidation<T>> Validate();
    }
}
