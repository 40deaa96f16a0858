/*
 * Turns engine URL validation results into bindable rows.
 */
using System.Collections.Generic;
using System.Linq;
using Alreren.NetConfigurator.Model;

namespace Alreren.NetConfigurator.UI.Model
{
    public sealed class ResultValidationUrlCollection : ResultCollectionBase<ResultValidationUrl>
    {
        public ResultValidationUrlCollection(IEnumerable<ResultValidation<ConfigurationUrl>> collection) : base(AdaptResult(collection))
        {
        }

        private static IEnumerable<ResultValidationUrl> AdaptResult(IEnumerable<ResultValidation<ConfigurationUrl>> collection)
        {
            // Owner becomes Application and Target.Value becomes Url. ToList runs the mapping
            // once, so the base list receives a finished copy.
            return collection.Select(r => new ResultValidationUrl(r.Owner, r.Target.Value, r.IsValid, r.Message)).ToList();
        }
    }
}
