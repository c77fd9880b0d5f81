/*
 * Edits one parameter of a script within one scope. Label, description and options come from the
 * script's parameter list, and the value comes from that scope's stored values. The constructor
 * compiles the parameter's validation pattern once. The Value setter checks new text against that
 * pattern before writing it, then raises a notification that also runs the save callback. The two
 * visibility properties switch between a free-text field and an option list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using Dorvoza.ScriptFramework;

namespace Cyvivia.ViewModels
{
    public class EditParameterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds indexes into this shared script instead of its own parameter or value, so every
        /// getter reads the script's current contents.
        /// </summary>
        private readonly ScriptWithScope _script;
        private readonly int _scopeIndex;
        private readonly int _parameterIndex;
        /// <summary>
        /// Runs after each notification that asks to be saved; when null, only the event fires.
        /// </summary>
        private Action _updateAction;
        private Regex _validationRegex;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// needToSave defaults to true, so a caller that only wants a binding refreshed must pass
        /// false to skip the update callback.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName, bool needToSave = true)
        {
            // Call PropertyChanged event

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            if (needToSave && _updateAction != null)
                _updateAction();
        }

        public EditParameterViewModel(ScriptWithScope script, int scopeIndex, int parameterIndex, Action updateAction)
        {
            _script = script;
            _scopeIndex = scopeIndex;
            _parameterIndex = parameterIndex;
            _updateAction = updateAction;

            // A regex is built only when a pattern is set; otherwise _validationRegex stays null
            // and Value accepts any text.
            if (!string.IsNullOrEmpty(_script.Parameters[_parameterIndex].ValidationRegex))
                try
                {
                    _validationRegex = new Regex(_script.Parameters[_parameterIndex].ValidationRegex);
                }
                catch (ArgumentException)
                {
                    // An invalid pattern is replaced by one that can never match, because "^"
                    // needs the start of the string after "a" is consumed; every later set of
                    // Value then throws.
                    _validationRegex = new Regex("a^");
                }
        }

        public string DisplayName
        {
            get { return _script.Parameters[_parameterIndex].DisplayName; }
        }

        public string Description
        {
            get { return _script.Parameters[_parameterIndex].Description;}
        }

        public string Value
        {
            get
            {
                // Returns null instead of throwing when an index lies past the stored data, e.g.
                // scope index 2 when only two scopes exist.
                if (_scopeIndex >= _script.Scopes.Count)
                    return null;

                var viewModel = _script.Scopes[_scopeIndex];

                if (_parameterIndex >= viewModel.ParameterValues.Count)
                    return null;

                return viewModel.ParameterValues[_parameterIndex];
            }
            set
            {
                // Validation runs before the write, so a rejected value leaves the stored value as
                // it was.
                if (_validationRegex != null && !_validationRegex.IsMatch(value))
                    throw new ArgumentException("Value is not in the correct format.");

                _script.Scopes[_scopeIndex].ParameterValues[_parameterIndex] = value;
                this.OnPropertyChanged("Value");
            }
        }

        public List<ScriptOption> Options
        {
            get { return _script.Parameters[_parameterIndex].Options; }
        }

        public Visibility VisibilityOptionField
        {
            get
            {
                // Shows the field when options are null or empty; VisibilityOptionList uses the
                // inverse test, so exactly one of the two is visible.
                if (_script.Parameters[_parameterIndex].Options == null || _script.Parameters[_parameterIndex].Options.Count == 0)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility VisibilityOptionList
        {
            get
            {
                if (_script.Parameters[_parameterIndex].Options == null ||
                    _script.Parameters[_parameterIndex].Options.Count == 0)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
    }
}
