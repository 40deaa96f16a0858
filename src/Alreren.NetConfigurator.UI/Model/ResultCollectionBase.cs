/*
 * Observable list base for result rows, filled once from the given sequence; items must implement
 * IValidatable.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alreren.NetConfigurator.Common;

namespace Alreren.NetConfigurator.UI.Model
{
    public class ResultCollectionBase<T> : ObservableCollection<T> where T : IValidatable
    {
        protected ResultCollectionBase(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
