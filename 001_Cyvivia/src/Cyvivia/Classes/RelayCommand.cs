using System;
using System.Windows.Input;

namespace Cyvivia.Classes
{
    ///<summary>
    ///A command whose sole purpose is to relay its functionality to other objects by invoking delegates. The default return value for the CanExecute method is 'true'.
    ///</summary>
    /// <example> 
    /// <code>
    /// FilterMessageCommand = new RelayCommand(p => FilterMessages(p));
    /// private void FilterMessages(object p)
    ///  {
    ///   //Your code
    ///  }
    /// </code>
    /// </example> 

    internal sealed class RelayCommand : ICommand
    {
        #region Fields

        /// <summary>
        /// _execute is invoked without a null check, so a command built with a null execute action
        /// throws when run.
        /// </summary>
        private Action<object> _execute;
        private Predicate<object> _canExecute;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="execute">
        /// The execution logic using 'object' as the parameter.
        /// </param>
        /// <param name="canExecute">
        /// Tke execution status logic.
        /// </param>

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;

        }
        #endregion

        #region ICommand Members

        /// <summary>
        /// Forwarded to CommandManager.RequerySuggested, so WPF re-asks CanExecute after its own
        /// input events; this class has no way to raise the event for a single command.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {

            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        //Determines whether this RelayCommand can execute in its current state.
        public bool CanExecute(object parameter)
        {
            // A null predicate means the command is always enabled.
            return (_canExecute == null) || (_canExecute(parameter));
        }

        //Executes the _execute action on the specified target object.
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
        #endregion
    }
}
