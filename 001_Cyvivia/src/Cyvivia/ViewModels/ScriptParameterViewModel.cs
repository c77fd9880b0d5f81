/*
 * Drives the dialog for editing one script parameter. Reset loads a copy of the given parameter,
 * or a blank one, and edits go into that copy through the wrapper properties; each of them
 * notifies the view and marks the parameter dirty in ScriptTracker. Options are held twice, as the
 * model's list and as a list of wrappers, and both are changed together. Ok validates the copy and
 * hands it to Closed subscribers, while Cancel asks for confirmation only when there are unsaved
 * edits. AllowValidation and AllowOptions treat a validation regex and a list of options as
 * mutually exclusive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dorvoza.ScriptFramework;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cyvivia.Classes;
using System.Windows;
using System.Text.RegularExpressions;
using AppResources.Properties;

namespace Cyvivia.ViewModels
{
    using Resources = AppResources.Properties.Resources;
    public class ScriptParameterViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised by Ok with the edited parameter once it passes Validate.
        /// </summary>
        public event EventHandler<ScriptParameter> Closed;

        private ScriptParameter _parameter = new ScriptParameter();
        public ScriptParameter Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                _parameter = value;
                
                // Assigning each field back through its wrapper property raises the change
                // notification for the view. These setters, and refilling Options, also set the
                // dirty flag, which Reset clears afterward.
                VariableName = _parameter.VariableName;
                DefaultValue = _parameter.DefaultValue;
                DisplayName = _parameter.DisplayName;
                Description = _parameter.Description;
                ValidationRegex = _parameter.ValidationRegex;
                StringType = _parameter.StringType;

                Options.Clear();
                foreach (ScriptOption so in Parameter.Options)
                {
                    Options.Add(new ScriptParameterOptionViewModel(so));
                }
            }
        }

        Visibility _scriptParameterViewVisibility = Visibility.Hidden;
        public Visibility ScriptParameterViewVisibility
        {
            get
            {
                return _scriptParameterViewVisibility;
            }
            set
            {
                _scriptParameterViewVisibility = value;

                OnPropertyChanged("ScriptParameterViewVisibility");
            }
        }

        public ObservableCollection<ScriptParameterOptionViewModel> Options { get; private set; } = new ObservableCollection<ScriptParameterOptionViewModel>();

        public ScriptParameterViewModel()
        {
            AddCommand = new RelayCommand(p => AddOption());
            DeleteCommand = new RelayCommand(p => DeleteOptions(p as IEnumerable), p => SelectedOption != null);
            OkCommand = new RelayCommand(p => Ok());
            CancelCommand = new RelayCommand(p => Cancel());

            // Any add, remove or clear of option wrappers marks the parameter dirty.
            Options.CollectionChanged += (sender, args) =>
            {
                ScriptTracker.Instance.CurrentScriptParameterIsDirty = true;
            };
        }

        /// <summary>
        /// Loads a copy made by the ScriptParameter copy constructor, or a blank parameter for
        /// null. The dirty flag is cleared last because loading through Parameter sets it.
        /// </summary>
        public void Reset(ScriptParameter scriptParameter)
        {
            Parameter = (scriptParameter != null ? new ScriptParameter(scriptParameter) : new ScriptParameter());
            ScriptTracker.Instance.CurrentScriptParameterIsDirty = false;
        }

        public ICommand OkCommand { get; private set; }
        /// <summary>
        /// A failed check shows the reason and keeps the dialog open. Otherwise the dialog is
        /// hidden before Closed fires.
        /// </summary>
        private void Ok()
        {
            string reason = null;
            if (!Validate(out reason))
            {
                MessageBox.Show(reason, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            ScriptParameterViewVisibility = Visibility.Hidden;

            if (Closed != null)
            {
                Closed(this, Parameter);
            }
        }

        public ICommand CancelCommand { get; private set; }
        /// <summary>
        /// Hides the dialog straight away when nothing changed. With unsaved edits it stays open
        /// unless ConfirmExit returns true.
        /// </summary>
        private void Cancel()
        {
            if (ScriptTracker.Instance.CurrentScriptParameterIsDirty && !ScriptTracker.Instance.ConfirmExit())
            {
                return;
            }
            ScriptParameterViewVisibility = Visibility.Hidden;
        }


        /// <summary>
        /// Checks in a fixed order and returns at the first failure with its message in reason. The
        /// order is: variable name present and a valid identifier, display name, description, then
        /// the regex and the options. The identifier validator's message is a format string, and
        /// the field's label is inserted into it.
        /// </summary>
        public bool Validate(out string reason)
        {
            if (string.IsNullOrEmpty(Parameter.VariableName))
            {
                reason = Resources.PleaseEnterVariableName + ".";
                return false;
            }

            string identifierReason = "";
            bool result = ScriptValidators.ValidateIdentifier(Parameter.VariableName, out identifierReason);
            if (!result)
            {
                reason = string.Format(identifierReason, Resources.VariableName);
                return false;
            }

            if (string.IsNullOrEmpty(Parameter.DisplayName))
            {
                reason = Resources.PleaseEnterDisplayName + ".";
                return false;
            }
            if (string.IsNullOrEmpty(Parameter.Description))
            {
                reason = Resources.PleaseEnterDescription + ".";
                return false;
            }
            // A non-empty regex must compile and match the default value. A pattern that fails to
            // compile throws ArgumentException, which is reported as an invalid regex.
            if (!string.IsNullOrEmpty(Parameter.ValidationRegex))
            {
                try
                {
                    Regex validationRegex = new Regex(Parameter.ValidationRegex);
                    if (!validationRegex.IsMatch(Parameter.DefaultValue))
                    {
                        reason = Resources.TheDefaultValueMustMatch + ".";
                        return false;
                    }
                }
                catch (ArgumentException)
                {
                    reason = Resources.TheValidationRegexIsInvalid + ".";
                    return false;
                }
            }

            // With options present, each option needs a non-blank, unique display name and a
            // unique value, and the default value must be one of those values. For example, with
            // values 1 and 2, a default of 3 fails.
            if(Options.Count > 0)
            {
                HashSet<string> nameSet = new HashSet<string>();
                HashSet<string> valueSet = new HashSet<string>();

                foreach(ScriptOption so in Parameter.Options)
                {
                    if(string.IsNullOrEmpty(so.DisplayName))
                    {
                        reason = Resources.OptionNamesCannotBeBlank + ".";
                        return false;
                    }
                    else if(nameSet.Contains(so.DisplayName))
                    {
                        reason = Resources.AllOptionNamesMustBeUnique + ".";
                        return false;
                    }
                    nameSet.Add(so.DisplayName);

                    if(valueSet.Contains(so.Value))
                    {
                        reason = Resources.AllOptionValuesMustBeUnique + ".";
                        return false;
                    }
                    valueSet.Add(so.Value);
                }

                if(!valueSet.Contains(Parameter.DefaultValue))
                {
                    reason = Resources.TheDefaultValueMustBeInOptions + ".";
                    return false;
                }
            }

            reason = null;
            return true;
        }

        public string VariableName
        {
            get
            {
                return Parameter.VariableName;
            }
            set
            {
                Parameter.VariableName = value;
                OnPropertyChanged("VariableName");
                ScriptTracker.Instance.CurrentScriptParameterIsDirty = true;
            }
        }
        public string DefaultValue
        {
            get
            {
                return Parameter.DefaultValue;
            }
            set
            {
                Parameter.DefaultValue = value;
                OnPropertyChanged("DefaultValue");
                ScriptTracker.Instance.CurrentScriptParameterIsDirty = true;
            }
        }
        public string DisplayName
        {
            get
            {
                return Parameter.DisplayName;
            }
            set
            {
                Parameter.DisplayName = value;
                OnPropertyChanged("DisplayName");
                ScriptTracker.Instance.CurrentScriptParameterIsDirty = true;
            }
        }
        public string Description
        {
            get
            {
                return Parameter.Description;
            }
            set
            {
                Parameter.Description = value;
                OnPropertyChanged("Description");
                ScriptTracker.Instance.CurrentScriptParameterIsDirty = true;
            }
        }
        public string ValidationRegex
        {
            get
            {
                return Parameter.ValidationRegex;
            }
            set
            {
                Parameter.ValidationRegex = value;
                OnPropertyChanged("ValidationRegex");
                // Also raises AllowOptions, which depends on whether a regex is set.
                OnPropertyChanged("AllowOptions");
                ScriptTracker.Instance.CurrentScriptParameterIsDirty = true;
            }
        }
        public bool StringType
        {
            get
            {
                return Parameter.StringType;
            }
            set
            {
                Parameter.StringType = value;
                OnPropertyChanged("StringType");
            }
        }

        ScriptParameterOptionViewModel _selectedOption;
        public ScriptParameterOptionViewModel SelectedOption
        {
            get
            {
                return _selectedOption;
            }
            set
            {
                _selectedOption = value;
                OnPropertyChanged("SelectedOption");
            }
        }

        public ICommand AddCommand { get; private set; }
        /// <summary>
        /// Adds a blank option to the model and its wrapper to Options, and flags the new row as
        /// focused. AllowValidation is refreshed because the option count changed.
        /// </summary>
        public void AddOption()
        {
            ScriptOption so = new ScriptOption();
            Parameter.Options.Add(so);
            ScriptParameterOptionViewModel svm = new ScriptParameterOptionViewModel(so);
            Options.Add(svm);
            svm.IsFocused = true;
            OnPropertyChanged("AllowValidation");
        }

        public ICommand DeleteCommand { get; private set; }
        /// <summary>
        /// Keeps only the option wrappers from the given items. It removes each wrapper from
        /// Options and its option from the model by reference, and always clears SelectedOption.
        /// </summary>
        public void DeleteOptions(IEnumerable optionVMs)
        {
            List<ScriptParameterOptionViewModel> vmsToDelete = new List<ScriptParameterOptionViewModel>();
            foreach (object vm in optionVMs)
            {
                if (vm is ScriptParameterOptionViewModel)
                {
                    vmsToDelete.Add(vm as ScriptParameterOptionViewModel);
                }
            }
            if (vmsToDelete.Count > 0)
            {
                foreach (var svm in vmsToDelete)
                {
                    Options.Remove(svm);
                    Parameter.Options.Remove(svm.Option);
                }

                OnPropertyChanged("AllowValidation");
            }

            SelectedOption = null;
        }

        /// <summary>
        /// True only while the parameter has no options.
        /// </summary>
        public bool AllowValidation
        {
            get
            {
                return Parameter.Options.Count == 0;
            }
        }

        /// <summary>
        /// Counterpart to AllowValidation: true only while the regex is empty.
        /// </summary>
        public bool AllowOptions
        {
            get
            {
                return string.IsNullOrEmpty(Parameter.ValidationRegex);
            }
        }
    }
}
