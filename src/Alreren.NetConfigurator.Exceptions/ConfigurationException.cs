using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// Eccezione tipica della configurazione dei file di due tipologie di oggetti: ApplicationSetting e ConnectionStringSetting.
    /// </summary>
    public sealed class ConfigurationException : Exception
    {
        /// <summary>
        /// Eccezione tipica della configurazione dei file di due tipologie di oggetti: ApplicationSetting e ConnectionStringSetting.
        /// </summary>
        public ConfigurationException()
            : base(Labeler.Get.OperationNotExecutable.ToString(), null)
        {
        }

        /// <summary>
        /// Eccezione tipica della configurazione dei file di due tipologie di oggetti: ApplicationSetting e ConnectionStringSetting.
        /// </summary>
        /// <param name="message">Messaggio estratto</param>
        public ConfigurationException(String message)
            : base(message, null)
        {
        }
    }
}
