/*
 * Wraps one ScriptOption for binding. Value and DisplayName read and write straight through to the
 * option and raise change notifications, while IsFocused is view-only state held here.
 */
using System;
using Dorvoza.ScriptFramework;
using System.ComponentModel;

namespace Cyvivia.ViewModels
{
    public class ScriptParameterOptionViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Set true by the parameter editor when it adds an option.
        /// </summary>
        private bool _focused;

        /// <summary>
        /// The same object held in the parameter's Options list, which lets the parameter editor
        /// remove it from that list by reference.
        /// </summary>
        public ScriptOption Option { get; private set; }
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ScriptParameterOptionViewModel(ScriptOption o)
        {
            Option = o;
        }

        public String Value
        {
            get
            {
                return Option.Value;
            }
            set
            {
                Option.Value = value;
                OnPropertyChanged("Value");
            }
        }

        public String DisplayName
        {
            get
            {
                return Option.DisplayName;
            }
            set
            {
                Option.DisplayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        public bool IsFocused
        {
            get
            {
                return _focused;
            }
            set
            {
                _focused = value;
                OnPropertyChanged("IsFocused");
            }
        }
    }
}
