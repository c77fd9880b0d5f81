/*
 * Describes one script parameter: its variable name, default value, labels, validation pattern,
 * whether its value is written as a quoted string, and the options it offers. A new parameter
 * starts with an empty option list and an empty default.
 */
using System;
using System.Collections.Generic;

namespace Dorvoza.ScriptFramework
{
    public class ScriptParameter
    {
        public ScriptParameter()
        {
            Options = new List<ScriptOption>();
            DefaultValue = String.Empty;
        }

        /// <summary>
        /// Options are copied one by one into a new list; when the source list is null, the copy's
        /// Options also stays null.
        /// </summary>
        public ScriptParameter(ScriptParameter p)
        {
            VariableName = p.VariableName;
            DefaultValue = p.DefaultValue;
            DisplayName = p.DisplayName;
            Description = p.Description;
            ValidationRegex = p.ValidationRegex;
            StringType = p.StringType;
            if (p.Options != null) {
                Options = new List<ScriptOption>();
                foreach (var o in p.Options)
                    Options.Add(new ScriptOption(o));
            }
        }

        public string VariableName { get; set; }
        public string DefaultValue { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string ValidationRegex { get; set; }
        public bool StringType { get; set; }
        public List<ScriptOption> Options { get; set; }
    }
}
