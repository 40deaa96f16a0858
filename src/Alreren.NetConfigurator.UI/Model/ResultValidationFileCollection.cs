using System.Collections.Generic;
using System.Linq;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.UI.Model
{
    /// <summary>
    /// The results of the catalogue check, one row per catalogue file.
    /// </summary>
    public sealed class ResultValidationFileCollection : ResultCollectionBase<ResultValidationFile>
    {
        public ResultValidationFileCollection(IEnumerable<ResultValidation<ConfigurationFile>> collection) : base(AdaptResult(collection))
        {
        }

        /// <summary>
        /// The owner of each result is the name of the checked file.
        /// </summary>
        private static IEnumerable<ResultValidationFile> AdaptResult(IEnumerable<ResultValidation<ConfigurationFile>> collection)
        {
            return collection.Select(r => new ResultValidationFile(r.Owner, r.IsValid, r.Message)).ToList();
        }
    }
}
