/*
 * Wraps two delegates as a WPF ICommand so view models can expose bindable commands. Execute runs
 * the action, and CanExecute asks the optional predicate; WPF's CommandManager decides when
 * CanExecute is checked again.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Alreren.NetConfigurator.UI.Common
{
    public class RelayCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            // A null predicate is kept as it is, and CanExecute reads it as "always allowed".
            _canExecute = canExecute;
        }

        /// <summary>
        /// Handlers are passed straight to CommandManager.RequerySuggested, so bound controls
        /// recheck CanExecute whenever WPF suggests a requery; this class never raises the event
        /// itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // https://docs.microsoft.com/en-us/dotnet/api/system.windows.input.commandmanager.requerysuggested?view=netframework-4.8
            // Get requery suggestion from the command manager. 
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
