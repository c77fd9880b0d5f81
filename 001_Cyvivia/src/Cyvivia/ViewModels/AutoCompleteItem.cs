namespace Cyvivia.ViewModels
{
    /// <summary>
    /// One suggestion of the screens list search box: a tag of some captured screen or the name of
    /// a screen template. Choosing it inserts "#Name" for a tag and "@Name" for a template
    /// (SearchCommand.FormatAutoCompleteSelection).
    /// </summary>
    public class AutoCompleteItem
    {
        public AutoCompleteItem(string name, bool isTag)
        {
            Name = name ?? string.Empty;
            IsTag = isTag;
        }

        public string Name { get; }

        /// <summary>
        /// True for a tag, false for a template name.
        /// </summary>
        public bool IsTag { get; }

        /// <summary>
        /// The search symbol of the suggestion's kind: "#" for a tag, "@" for a template.
        /// </summary>
        public string Symbol => IsTag ? "#" : "@";

        /// <summary>
        /// What the suggestion list shows, e.g. "#urgent" or "@Main Menu".
        /// </summary>
        public string DisplayText => Symbol + Name;

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
