/*
 * Signals a composition that left some settings unconfigured, with a message built by the Labeler
 * from the given setting names.
 */
using System;
using System.Collections.Generic;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    public sealed class CompositionPartiallyPerformedException : Exception
    {
        public CompositionPartiallyPerformedException(IEnumerable<String> unconfiguredSettings)
            : base(Labeler.Get.CompositionPartiallyPerformed(unconfiguredSettings).ToString(), null)
        {
        }
    }
}
