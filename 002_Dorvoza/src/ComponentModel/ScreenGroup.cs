using System.Collections.Generic;

namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// A named list of screen templates.
    /// </summary>
    public class ScreenGroup : List<ScreenTemplate>
    {
        public string Name { get; set; }

        /// <summary>
        /// The group itself, so changes made through it change the group.
        /// </summary>
        public IList<ScreenTemplate> TemplateList => this;

        public ScreenTemplate FindScreenTemplate(string name)
        {
            return name == null ? null : Find(t => name.Equals(t.Name));
        }
    }
}
