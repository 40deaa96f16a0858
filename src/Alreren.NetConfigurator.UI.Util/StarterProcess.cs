/*
 * Opens a file from the process's current working directory in Notepad and turns launch failures
 * into the program's own exception types. OpenFile first confirms the file exists and then starts
 * the editor without waiting for it to close.
 */
using System;
using System.Diagnostics;
using System.IO;
using Alreren.NetConfigurator.Exceptions;

namespace Alreren.NetConfigurator.UI.Util
{
    public static class StarterProcess
    {        
        #region Constants
        private const Int32 ERROR_FILE_NOT_FOUND = 2;
        private const Int32 ERROR_ACCESS_DENIED = 5;        
        #endregion

        /// <summary>
        /// Метод використовується для виклику зовнішньої програми, яка
        /// відображає зміст файлу
        /// </summary>
        /// <param name="fileName">Ім'я файлу, що буде відкрито</param>
        /// <exception cref="Alreren.NetConfigurator.Exceptions.FileNotFoundException">
        /// Зовнішню програму не знайдено
        /// </exception>
        public static void OpenFile(String fileName)
        {
            String currentDirectory = Directory.GetCurrentDirectory();
            // The file is resolved against the current working directory, not the executable's
            // folder; a rooted fileName makes Path.Combine return it unchanged.
            String filePath = Path.Combine(currentDirectory, fileName);
            try
            {
                if (!File.Exists(filePath))
                    throw new Exceptions.FileNotFoundException(fileName, currentDirectory);

                // The using block only releases the Process handle right after the launch; Notepad
                // keeps running and the method returns at once.
                using (Process.Start("notepad.exe", filePath))
                {
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // Because the file itself was checked just above, these native codes refer to
                // starting the editor; this exception receives the full path instead of the
                // directory.
                if (ex.NativeErrorCode == ERROR_FILE_NOT_FOUND)
                    throw new Exceptions.FileNotFoundException(fileName, filePath);
                if (ex.NativeErrorCode == ERROR_ACCESS_DENIED)
                    throw new AccessViolationException(ex.Message);
                throw new Exception(ex.Message, ex);
            }
            catch (Exception ex)
            {
                // Keeps the original message and passes the caught exception along as the inner
                // exception.
                throw new Exception(ex.Message, ex);
            }            
        }
    }
}
