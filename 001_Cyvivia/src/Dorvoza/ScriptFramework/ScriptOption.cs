/*
 * Holds a selectable value and its display name; a new option starts with an empty Value and a
 * null DisplayName.
 */
using System;

namespace Dorvoza.ScriptFramework
{
    public class ScriptOption
    {
        public ScriptOption()
        {
            Value = String.Empty;
        }

        public ScriptOption(ScriptOption o)
        {
            Value = o.Value;
            DisplayName = o.DisplayName;
        }

        public string Value { get; set; }
        public string DisplayName { get; set; }
    }
}
