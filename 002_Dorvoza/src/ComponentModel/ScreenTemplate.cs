/*
 * Holds a whole screen definition: a top-level list container with a Name, a Match string, a
 * predictive flag and OnEnter/OnExit hooks, holding the components drawn on the screen. Copying
 * copies every child into a new list and re-parents each copy. ScriptComponents is excluded from
 * XML serialization and is not carried into copies. AddLogo and AddFooter first remove every logo
 * or footer that FindComponents finds, then add the replacement. FixMissingStyles prefixes a
 * default text-align to the styles of direct children of certain types.
 */
using System.Collections.Generic;
using Dorvoza.Screen;
using System;
using System.Xml.Serialization;

namespace Dorvoza.ComponentModel
{
    public class ScreenTemplate : ListComponentContainer, IHtmlTag
    {
        public ScreenTemplate()
            : base(-1, -1)
        {
            // Set explicitly so a new template is not predictive until a caller says otherwise.
            IsPredictive = false;
        }

        protected ScreenTemplate(ScreenTemplate template) : base(-1, -1)
        {
            Name = template.Name;
            Match = template.Match;
            IsPredictive = template.IsPredictive;
            Id = template.Id;
            StyleClass = template.StyleClass;
            Style = template.Style;
            OnEnter = template.OnEnter;
            OnExit = template.OnExit;

            this.List = new List<IComponent>();
            foreach (IComponent lComponent in template.List)
            {
                var component = lComponent.CopyComponent();
                component.Parent = this;
                this.List.Add(component);
            }
        }

        public override IComponent CopyComponent()
        {
            return new ScreenTemplate(this);
        }

        public string Name { get; set; }
        public string Match { get; set; }
        public bool IsPredictive { get; set; }
        [XmlIgnore]
        public List<IScriptComponent> ScriptComponents { get; set; }

        public IList<FieldComponent> FindInputFields()
        {
            return FindComponents<FieldComponent>(true);
        }

        public string Id { get; set; }
        public string StyleClass { get; set; }
        public string Style { get; set; }
        public string CustomFontSize { get; set; }
        public string ClassName { get { return "ModernScreen"; } }

        public string OnEnter { get; set; }
        public string OnExit { get; set; }

        /// <summary>
        /// Passing null only removes the existing logos. The new logo is added through AddFirst, so
        /// it lands at index 0 and later AddFirst calls insert after it.
        /// </summary>
        public void AddLogo(LogoComponent logo)
        {
            // make sure theres only 1 logo
            foreach (LogoComponent lComp in FindComponents<LogoComponent>(true))
            {
                Remove(lComp);
            }

            if (logo != null)
            {
                AddFirst(logo);
            }
        }

        /// <summary>
        /// Clears logos in the same way, but the replacement always comes from
        /// ThemeScreenTemplate.ThemeLogoFactory built with the given banner string.
        /// </summary>
        public void AddLogo(string defaultBannerString)
        {
            // make sure theres only 1 logo
            foreach (LogoComponent lComp in FindComponents<LogoComponent>(true))
            {
                Remove(lComp);
            }
            //Add the Default Logo
            LogoComponent logo = ThemeScreenTemplate.ThemeLogoFactory(false, defaultBannerString);
            AddFirst(logo);
        }

        /// <summary>
        /// A null footer is replaced by the theme factory's footer. SmartAdd appends footers at the
        /// end without the IsAllowed check, so the footer becomes the last child, which is the
        /// entry Append inserts ahead of.
        /// </summary>
        public void AddFooter(FooterComponent footer = null)
        {
            // make sure theres only 1 footer
            foreach (FooterComponent fComp in FindComponents<FooterComponent>(true))
            {
                Remove(fComp);
            }

            if (footer == null)
            {
                footer = ThemeScreenTemplate.ThemeFooterFactory();
            }

            SmartAdd(footer);
        }
        private void InsertComponent(IComponent component)
        {
            IComponent containerComp = component;
            if (!(component is Layout))
            {
                Layout layout = new Layout();
                layout.SmartAdd(component);
                containerComp = layout;
            }

            AddFirst(containerComp);
        }
        /// <summary>
        /// Skips the Workflow and ContextMenu entries that SmartAdd can place in this list, and
        /// returns the first other child, or null when there is none.
        /// </summary>
        public IComponent GetFirstElement()
        {
            foreach (IComponent component in List)
            {
                if (!(component is Workflow || component is ContextMenu))
                {
                    return component;
                } 
            }
            return null;
        }

        // This is a total hack to all the compiler to use WLScreenFormatter. The Field Component MUST include Style="text-align:left...
        public void FixMissingStyles()
        {
            // Walks only direct children by index; nested components are not touched. Headers and
            // buttons get "text-align:center;" prepended and the other listed types get
            // "text-align:left;", but only when their Style lacks "text-align". For example,
            // "color:red" on a text component becomes "text-align:left;color:red". A null Style
            // throws at Contains.
            for (var x = 0; x < Count; x++)
            {
                IComponent component = GetComponent(x);
                if (component is HeaderComponent)
                {
                    HeaderComponent tempComp = (component as HeaderComponent);
                    if (!tempComp.Style.Contains("text-align"))
                        tempComp.Style = "text-align:center;" + tempComp.Style;

                }
                else if (component is ButtonComponent)
                {
                    ButtonComponent tempComp = (component as ButtonComponent);
                    if (!tempComp.Style.Contains("text-align"))
                        tempComp.Style = "text-align:center;" + tempComp.Style;
                }
                else if (component is TextComponent)
                {
                    TextComponent tempComp = (component as TextComponent);
                    if (!tempComp.Style.Contains("text-align"))
                        tempComp.Style = "text-align:left;" + tempComp.Style;
                }
                else if (component is MenuItemComponent)
                {
                    MenuItemComponent tempComp = (component as MenuItemComponent);
                    if (!tempComp.Style.Contains("text-align"))
                        tempComp.Style = "text-align:left;" + tempComp.Style;
                }
                else if (component is MessageComponent)
                {
                    MessageComponent tempComp = (component as MessageComponent);
                    if (!tempComp.Style.Contains("text-align"))
                        tempComp.Style = "text-align:left;" + tempComp.Style;
                }
                else if (component is LogoComponent)
                {
                    LogoComponent tempComp = (component as LogoComponent);
                    if (!tempComp.Style.Contains("text-align"))
                        tempComp.Style = "text-align:left;" + tempComp.Style;
                }
                else if (component is ImageComponent)
                {
                    ImageComponent tempComp = (component as ImageComponent);
                    if (!tempComp.Style.Contains("text-align"))
                        tempComp.Style = "text-align:left;" + tempComp.Style;
                }
            }
        }
    }
}
