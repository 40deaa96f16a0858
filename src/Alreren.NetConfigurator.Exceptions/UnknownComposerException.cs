using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// Questa eccezione viene lanciata quando è stato richiesto un composer specifico e nel file di configurazione non ha niente di associato al nome su cui si è cercato.
    /// </summary>
    public sealed class UnknownComposerException : Exception
    {
        /// <summary>
        /// Questa eccezione viene lanciata quando è stato richiesto un composer specifico e nel file di configurazione non ha niente di associato al nome su cui si è cercato.
        /// </summary>
        public UnknownComposerException()
            : base(Labeler.Get.UnknownComposer("").ToString(), null)
        {
        }

        /// <summary>
        /// Questa eccezione viene lanciata quando è stato richiesto un composer specifico e nel file di configurazione non ha niente di associato al nome su cui si è cercato.
        /// </summary>
        /// <param name="composerName">Nome del composer cercato.</param>
        public UnknownComposerException(String composerName)
            : base(Labeler.Get.UnknownComposer(composerName).ToString(), null)
        {
        }
    }

}
