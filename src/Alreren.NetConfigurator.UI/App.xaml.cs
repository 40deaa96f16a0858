using System;
using System.Threading;
using System.Windows;

namespace Alreren.NetConfigurator.UI
{
    public partial class App : Application
    {
        //Previene istanze multiple di avvio del client
        private static readonly SingleInstance singleInstance = new SingleInstance(new Guid("24D910A1-1F03-44BA-85A0-BE7BC2655FFE"));
        
        /// <summary>
        /// Avvia l'applicazione.
        /// Effettua la verifica su istanza singola.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // The check runs before the base startup, so a second copy never opens the shell.
            if (!singleInstance.IsFirstInstance)
            {
                // The caption is the enum member name, giving the title "Exclamation".
                MessageBox.Show("L'applicazione è già in esecuzione!", Enum.GetName(typeof(MessageBoxImage), MessageBoxImage.Exclamation), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Environment.Exit ends the process at once, without the normal WPF shutdown path.
                Environment.Exit(0);
            }
        }

        /// <summary>Represents an active instance of the client</summary>
        private class SingleInstance : IDisposable
        {
            #region Property & Field Declarations

            private readonly Guid _identifier;
            private readonly bool _ownsMutex;
            private Mutex _mutex;

            #endregion

            #region Constructor

            /// <summary>Initializes SingleInstance for the given</summary>
            /// <param name="id">Unique identifer for the active client instance</param>
            public SingleInstance(Guid id)
            {
                _identifier = id;
                // Requests initial ownership of a named mutex; _ownsMutex is true only when this
                // process created it, which is how the first copy is told apart. The field holds
                // the reference so the mutex stays alive as long as the app.
                _mutex = new Mutex(true, _identifier.ToString(), out _ownsMutex);
            }

            /// <summary>Identifies if this is the first instance or not</summary>
            public bool IsFirstInstance { get { return _ownsMutex; } }

            #endregion

            #region IDisposable Members

            /// <summary>Releases all the resources used by this client instance</summary>
            public void Dispose()
            {
                // Only the owning instance may release the mutex; ReleaseMutex throws when called
                // by a thread that does not own it.
                if (_mutex != null && _ownsMutex)
                {
                    _mutex.ReleaseMutex();
                    _mutex = null;
                }
            }

            #endregion
        }
    }
}
