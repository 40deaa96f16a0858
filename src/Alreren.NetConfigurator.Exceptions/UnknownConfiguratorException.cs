using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// Questa eccezione viene lanciata quando è stato richiesto un configuratore ma nel file di configurazione non c'è nessuno che sia stato cercato.
    /// </summary>
    public sealed class UnknownConfiguratorException : Exception
    {
        /// <summary>
        /// Questa eccezione viene lanciata quando è stato richiesto un configuratore ma nel file di configurazione non c'è nessuno che sia stato cercato.
        /// </summary>
        public UnknownConfiguratorException()
            : base(Labeler.Get.UnknownConfigurator("").ToString(), null)
        {
        }

        /// <summary>
        /// Questa eccezione viene lanciata quando è stato richiesto un configuratore ma nel file di configurazione non c'è nessuno che sia stato cercato.
        /// </summary>
        /// <param name="configuratorName">Nome del configuratore cercato.</param>
        public UnknownConfiguratorException(String configuratorName)
            : base(Labeler.Get.UnknownConfigurator(configuratorName).ToString(), null)
        {
        }
    }
}
