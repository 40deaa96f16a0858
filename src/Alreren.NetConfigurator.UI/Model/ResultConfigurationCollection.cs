using System.Collections.Generic;
using System.Linq;

namespace Alreren.NetConfigurator.UI.Model
{
    /// <summary>
    /// È la raccolta dei risultati dell'intera configurazione.
    /// </summary>
    public sealed class ResultConfigurationCollection : ResultCollectionBase<ResultConfiguration>
    {
        /// <summary>
        /// Adatta i risultati ricevuti dal motore di configurazione per presentarli all'utente.
        /// </summary>
        public ResultConfigurationCollection(IEnumerable<Alreren.NetConfigurator.Model.ResultConfiguration> collection)
            : base(AdaptResult(collection))
        { }

        /// <summary>
        /// Ricrea la struttura dei dati trasformandoli in <see cref="ResultConfiguration"/>
        /// </summary>
        private static IEnumerable<ResultConfiguration> AdaptResult(IEnumerable<Alreren.NetConfigurator.Model.ResultConfiguration> collection)
        {
            // ToList runs the projection once, so later enumeration of the base collection does
            // not re-read the engine results. A null collection throws here.
            return collection
                .Select(r => new ResultConfiguration(r.Application, r.Configuration, r.IsValid, r.Message))
                .ToList();
        }
    }
}
