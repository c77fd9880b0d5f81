/*
 * Wraps one component as a script object whose methods either insert another wrapped component
 * into it, when it is a list or grid container, or set text styling on it, when it is an IHtmlTag.
 * Each method casts the stored component and quietly does nothing, or returns false, when the cast
 * fails, so any wrapper can receive any call. Values from script are narrowed before styling: font
 * sizes to a fixed ladder, families to three names, and colors through an rgba string.
 */
using HostProfiles_Shared;
using System;
using Dorvoza.ComponentModel;

namespace Script_Shared
{
    /// <summary>
    /// Javascript object for returning component wrappers.
    /// 
    /// This class wraps up common component functions so they
    /// can be applied to any component.
    /// </summary>
    public class ElementWrapper : Jurassic.Library.ObjectInstance
    {
        # region Static

        /// <summary>
        /// Sizes are in descending order so FontSize can stop at the first entry not above the
        /// requested value, which is then the largest size that fits.
        /// </summary>
        private static readonly int[] _fontSizes = 
        {
            72, 66, 60, 54, 48, 44, 40, 36, 32, 28,
            24, 20, 18, 16, 14, 12, 10, 8, 6 
        };

        # endregion

        #region Constructor

        /// <summary>
        /// Creates a javascript object that wraps a dorvoza component.
        /// </summary>
        /// <param name="scriptEngine">Javascript runtime.</param>
        /// <param name="wrappedElement">Dorvoza component.</param>
        public ElementWrapper(Jurassic.ScriptEngine scriptEngine, IComponent wrappedElement) : base(scriptEngine)
        {
            // The component is stored before PopulateFunctions registers the script-callable
            // methods, since every one of them reads it.
            _element = wrappedElement;
            PopulateFunctions();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Wrapped component, retrieve with Component Property.
        /// </summary>
        private IComponent _element;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the wrapped Dorvoza component.
        /// </summary>
        public IComponent Element
        {
            get
            {
                // Add and GridInsert read this from the argument wrapper to reach the component
                // being inserted.
                return _element;
            }
        }

        #endregion


        //  add element pointed to by javascript element wrapper object
        //  to this list container component.
        [Jurassic.Library.JSFunction(Name = "add")]
        public bool Add(ElementWrapper elementWrapper)
        {
            // A missing argument, or a receiver that is not a list container, yields false;
            // otherwise the container's own Append result is returned.
            if (elementWrapper == null)
            {
                return false;
            }
            ListComponentContainer listContainer = _element as ListComponentContainer;
            return listContainer != null ? listContainer.Append(elementWrapper.Element) : false;
        }

        //  add element pointed to by javascript element wrapper object
        //  to this grid container component cell.
        [Jurassic.Library.JSFunction(Name = "addToCell")]
        public bool GridInsert(ElementWrapper elementWrapper, int row, int column)
        {
            if (elementWrapper == null)
            {
                return false;
            }
            GridComponentContainer gridContainer = _element as GridComponentContainer;
            // Row and column are packed into a two-element array in that order; a receiver that is
            // not a grid container returns false.
            return gridContainer != null ? gridContainer.Insert(elementWrapper.Element, new int[] { row, column }) : false;
        }

        #region Styling

        [Jurassic.Library.JSFunction(Name = "setBold")]
        public void SetBold(bool flag)
        {
            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                if (flag)
                {
                    tag.SetStyleFontWeight("bold");
                }
                else
                {
                    // Turning bold off removes the font-weight style entirely rather than setting
                    // a normal weight, so the element no longer carries its own weight.
                    ComponentStyle.RemoveStyle(tag, "font-weight");
                }
            }
        }

        [Jurassic.Library.JSFunction(Name = "setItalic")]
        public void SetItalic(bool flag)
        {
            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                if (flag)
                {
                    tag.SetStyleFontStyle("italic");
                }
                else
                {
                    // As with bold, turning italic off removes the style instead of writing a
                    // normal value.
                    ComponentStyle.RemoveStyle(tag, "font-style");
                }
            }
        }

        [Jurassic.Library.JSFunction(Name = "setUnderline")]
        public void SetUnderline(bool flag)
        {

            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                if (flag)
                {
                    tag.SetStyleFontDecoration("underline");
                }
                else
                {
                    ComponentStyle.RemoveStyle(tag, "text-decoration");
                }
            }

        }

        [Jurassic.Library.JSFunction(Name = "alignLeft")]
        public void AlignLeft()
        {
            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                tag.SetStyleTextAlign("left");
            }
        }

        [Jurassic.Library.JSFunction(Name = "alignRight")]
        public void AlignRight()
        {

            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                tag.SetStyleTextAlign("right");
            }

        }

        [Jurassic.Library.JSFunction(Name = "alignCenter")]
        public void AlignCenter()
        {

            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                tag.SetStyleTextAlign("center");
            }

        }

        [Jurassic.Library.JSFunction(Name = "fontSize")]
        public void FontSize(int value)
        {

            // Fallback for values below the smallest entry. Example: 50 scans 72, 66, 60 and 54,
            // then stops at 48; 100 takes 72; 5 matches nothing and keeps 16.
            int size = 16;
            for (int i = 0; i < _fontSizes.Length; i++)
            {
                if (value >= _fontSizes[i])
                {
                    size = _fontSizes[i];
                    break;
                }
            }

            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                tag.SetStyleFontSize(size);
            }

        }

        [Jurassic.Library.JSFunction(Name = "fontFamily")]
        public void FontFamily(string name)
        {
            // Any name other than serif or monospace, compared case-insensitively, becomes
            // sans-serif.
            string font = "sans-serif";
            if (name.Equals("serif", StringComparison.InvariantCultureIgnoreCase))
            {
                font = "serif";
            }
            else if (name.Equals("monospace", StringComparison.InvariantCultureIgnoreCase))
            {
                font = "monospace";
            }

            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                tag.SetStyleFontFamily(font);
            }
        }

        [Jurassic.Library.JSFunction(Name = "backgroundColor")]
        public void SetBackgroundColor(int red, int green, int blue, double alpha)
        {
            // The invariant culture keeps the alpha's decimal point a period, so 255, 0, 0, 0.5
            // gives "rgba(255,0,0,0.5)" even where the current culture writes a comma; if
            // ToArgbInt returns no value, the style is left unchanged.
            int? argb = ComponentStyle.ToArgbInt(string.Format(System.Globalization.CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", red, green, blue, alpha));
            if(!argb.HasValue)
            {
                return;
            }

            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                tag.SetStyleBackground(argb);
            }
        }
        
        [Jurassic.Library.JSFunction(Name = "fontColor")]
        public void SetFontColor(int red, int green, int blue, double alpha)
        {
            // Same conversion as the background color; a null result leaves the current text color
            // alone.
            int? argb = ComponentStyle.ToArgbInt(string.Format(System.Globalization.CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", red, green, blue, alpha));
            if (!argb.HasValue)
            {
                return;
            }

            IHtmlTag tag = _element as IHtmlTag;
            if (tag != null)
            {
                tag.SetStyleColor(argb);
            }
        }

        #endregion
    }
}
