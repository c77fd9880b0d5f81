/*
 * Wraps one ScriptScope for binding. Setting ScopeIdentifier writes to the scope, raises a change
 * notification and then runs the update action supplied at construction.
 */
using System;
using Dorvoza.ScriptFramework;
using System.ComponentModel;

namespace Cyvivia.ViewModels
{
    public class ScriptScopeViewModel : INotifyPropertyChanged
    {
        private Action _updateAction;
        public ScriptScope Scope { get; private set; }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Passing needToSave as false skips the update action, and a null action is skipped as
        /// well.
        /// </summary>
        private void OnPropertyChanged(string propertyName, bool needToSave = true)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            if (needToSave)
            {
                if (_updateAction != null)
                {
                    _updateAction();
                }
            }
        }

        public ScriptScopeViewModel(ScriptScope scope, Action updateAction)
        {
            Scope = scope;
            _updateAction = updateAction;
        }

        public string ScopeIdentifier
        {
            get
            {
                return Scope.ScopeIdentifier;
            }
            set
            {
                Scope.ScopeIdentifier = value;
                OnPropertyChanged("ScopeIdentifier", true);
            }
        }
    }
}
