using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// In caso di richiesta di una Applicazione specifica che non sia presente in un file di configurazione, viene estesa questa eccezione.
    /// </summary>
    public sealed class ApplicationNotReferentException : Exception
    {
        /// <summary>
        /// In caso di richiesta di una Applicazione specifica che non sia presente in un file di configurazione, viene estesa questa eccezione.
        /// </summary>
        public ApplicationNotReferentException()
            : base(Labeler.Get.ApplicationNotReference("").ToString(), null)
        {
        }

        /// <summary>
        /// In caso di richiesta di una Applicazione specifica che non sia presente in un file di configurazione, viene estesa questa eccezione.
        /// </summary>
        /// <param name="applicationName">Nome dell'Applicazione cercata</param>
        public ApplicationNotReferentException(String applicationName)
            : base(Labeler.Get.ApplicationNotReference(applicationName).ToString(), null)
        {
        }
    }
}
