using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// Questa eccezione causa la messa in guardia rispetto ad un'eccessiva richiesta di Composizioni per lo stesso oggetto di configurazione.
    /// </summary>
    public sealed class AutocompositionAlreadyPerformedException : Exception
    {
        /// <summary>
        /// Questa eccezione causa la messa in guardia rispetto ad un'eccessiva richiesta di Composizioni per lo stesso oggetto di configurazione.
        /// </summary>
        public AutocompositionAlreadyPerformedException()
            : base(Labeler.Get.AutocompositionAlreadyPerformed("").ToString(), null)
        {
        }

        /// <summary>
        /// Questa eccezione causa la messa in guardia rispetto ad un'eccessiva richiesta di Composizioni per lo stesso oggetto di configurazione.
        /// </summary>
        /// <param name="compositionName">Nome della Composizione</param>
        public AutocompositionAlreadyPerformedException(String compositionName)
            : base(Labeler.Get.AutocompositionAlreadyPerformed(compositionName).ToString(), null)
        {
        }
    }
}
