using System;
using Alreren.NetConfigurator.Globalization;

namespace Alreren.NetConfigurator.Exceptions
{
    /// <summary>
    /// Unlike System.IO.FileNotFoundException, this sealed type derives directly from Exception, so
    /// handlers catching the framework type or IOException will not see it. The four constructors
    /// pick the message by how much is known: no arguments, only the directory, the file and its
    /// directory, or the file with a root path and folder name. Each passes a null inner exception,
    /// so the cause is never chained.
    /// </summary>
    public sealed class FileNotFoundException : Exception
    {
        /// <summary>
        /// Esclusivamente in caso di configurazione a più file, questa eccezione segnala il fatto che non sono stati trovati file di configurazione nelle opportune directory.
        /// </summary>
        public FileNotFoundException()
            : base(Labeler.Get.FileNotFoundInDirectory().ToString(), null)
        {
        }

        /// <summary>
        /// Esclusivamente in caso di configurazione a più file, questa eccezione segnala il fatto che non sono stati trovati file di configurazione nelle opportune directory.
        /// </summary>
        /// <param name="path">Percorso</param>
        public FileNotFoundException(String path)
            : base(Labeler.Get.FileNotFoundInDirectory(path).ToString(), null)
        {
        }

        /// <summary>
        /// Esclusivamente in caso di configurazione a file singolo e con percorso specificato, questa eccezione segnala il fatto che il file richiesto non è stato trovato.
        /// </summary>
        /// <param name="file">Nome del file</param>
        /// <param name="path">Percorso</param>
        public FileNotFoundException(String file, String path)
            : base(Labeler.Get.FileNotFoundInDirectory(file, path).ToString(), null)
        {
        }

        /// <summary>
        /// In caso di configurazione a file singolo e senza percorso specificato, questa eccezione segnala il fatto che il file richiesto non è stato trovato rifacendosi al percorso corrente e a quello specificato nel file di configurazione.
        /// </summary>
        /// <param name="file">Nome del file</param>
        /// <param name="rootPath">Percorso</param>
        /// <param name="folderName">Cartella</param>
        public FileNotFoundException(String file, String rootPath, String folderName)
            : base(Labeler.Get.FileNotFoundInDirectory(file, rootPath, folderName).ToString(), null)
        {
        }
    }
}
