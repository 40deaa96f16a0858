using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// Eccezione in caso di selezione di configurazione multipla. Questa eccezione il fatto che in una determinata directory, come ad esempio quella corrente e quella dell'Assebly, ci sono più di un file di configurazione e quindi non è ben specificato con quale file lavorare.
    /// </summary>
    public sealed class MultipleConfigurationFilesFoundException : Exception
    {
        /// <summary>
        /// Eccezione in caso di selezione di configurazione multipla. Questa eccezione il fatto che in una determinata directory, come ad esempio quella corrente e quella dell'Assebly, ci sono più di un file di configurazione e quindi non è ben specificato con quale file lavorare.
        /// </summary>
        /// <param name="path">Percorso in cui si sono trovati i file. Può essere null.</param>
        /// <param name="count">Numero dei file trovati</param>
        public MultipleConfigurationFilesFoundException(String path, Int32 count)
            : base(Labeler.Get.FirstFileConfiguredSuccessfully(path, count).ToString(), null)
        {
        }
    }
}
