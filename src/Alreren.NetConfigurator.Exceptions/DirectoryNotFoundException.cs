using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// In caso di configurazione a livello di directory specificata dall'utente, questa eccezione segnala il fatto che il percorso specificato non è valido o esistente.
    /// </summary>
    public sealed class DirectoryNotFoundException : Exception
    {
        /// <summary>
        /// In caso di configurazione a livello di directory specificata dall'utente, questa eccezione segnala il fatto che il percorso specificato non è valido o esistente.
        /// </summary>
        public DirectoryNotFoundException()
            : base(Labeler.Get.DirectoryNotFound.ToString(), null)
        {
        }
    }
}
