/*
 * Wraps a Dorvoza component in a Jurassic script object so scripts can assemble and style layouts.
 * The containment calls add a child wrapper to a list or grid container and return whether the
 * insert succeeded. The styling calls apply CSS-like properties through ComponentStyle. Each
 * method checks the wrapped component's runtime type first and does nothing, or returns false,
 * when the component is not the kind the call needs. Font sizes snap down to a fixed list, and
 * colours are built as rgba strings before conversion.
 */
using Jurassic;
using Jurassic.Library;
using System;

namespace Velocity.Scripting
{

    internal class ElementWrapper : ObjectInstance
    {
        private Dorvoza.ComponentModel.IComponent _element;

        public ElementWrapper(ScriptEngine scriptEngine, Dorvoza.ComponentModel.IComponent wrappedElement) : base(scriptEngine)
        {
            _element = wrappedElement;
            PopulateFunctions();
        }

        /// <summary>
        /// Lets add and addToCell unwrap a child wrapper that a script passes in.
        /// </summary>
        public Dorvoza.ComponentModel.IComponent Element => _element;

        #region Public methods
        [JSFunction(Name = "add")]
        public bool Add(ElementWrapper elementWrapper)
        {
            // A missing child returns false instead of throwing, so scripts can test the result.
            if (elementWrapper == null)
            {
                return false;
            }
            // Only list containers accept add. Any other component returns false; otherwise the
            // result of Append is passed through.
            if (_element is Dorvoza.ComponentModel.ListComponentContainer listContainer)
            {
                return listContainer.Append(elementWrapper.Element);
            }
            return false;
        }

        [JSFunction(Name = "addToCell")]
        public bool GridInsert(ElementWrapper elementWrapper, int row, int column)
        {
            if (elementWrapper == null)
            {
                return false;
            }

            if (_element is Dorvoza.ComponentModel.GridComponentContainer gridContainer)
            {
                // The location is packed row first, then column; row 2, column 1 becomes {2, 1}.
                int[] gridInsertLocation = new int[2];
                gridInsertLocation[0] = row;
                gridInsertLocation[1] = column;

                return gridContainer.Insert(elementWrapper.Element, gridInsertLocation);
            }
            return false;
        }

        [JSFunction(Name = "setBold")]
        public void SetBold(bool flag)
        {
            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                if (flag)
                {
                    Dorvoza.ComponentModel.ComponentStyle.SetStyleFontWeight(container, "bold");
                }
                else
                {
                    // Passing false removes the font-weight entry entirely rather than writing a
                    // normal value; italic and underline work the same way.
                    Dorvoza.ComponentModel.ComponentStyle.RemoveStyle(container, "font-weight");
                }
            }
        }

        [JSFunction(Name = "setItalic")]
        public void SetItalic(bool flag)
        {
            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                if (flag)
                {
                    Dorvoza.ComponentModel.ComponentStyle.SetStyleFontStyle(container, "italic");
                }
                else
                {
                    Dorvoza.ComponentModel.ComponentStyle.RemoveStyle(container, "font-style");
                }
            }
        }

        [JSFunction(Name = "setUnderline")]
        public void SetUnderline(bool flag)
        {
            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                if (flag)
                {
                    Dorvoza.ComponentModel.ComponentStyle.SetStyleFontDecoration(container, "underline");
                }
                else
                {
                    Dorvoza.ComponentModel.ComponentStyle.RemoveStyle(container, "text-decoration");
                }
            }
        }

        [JSFunction(Name = "alignLeft")]
        public void AlignLeft()
        {
            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                // Components that are not IHtmlTag are left unchanged; the same check guards every
                // styling call.
                Dorvoza.ComponentModel.ComponentStyle.SetStyleTextAlign(container, "left");
            }
        }

        [JSFunction(Name = "alignRight")]
        public void AlignRight()
        {
            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                Dorvoza.ComponentModel.ComponentStyle.SetStyleTextAlign(container, "right");
            }
        }

        [JSFunction(Name = "alignCenter")]
        public void AlignCenter()
        {
            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                Dorvoza.ComponentModel.ComponentStyle.SetStyleTextAlign(container, "center");
            }
        }

        [JSFunction(Name = "fontSize")]
        public void FontSize(int value)
        {
            // 16 is the fallback when the request is below every listed size.
            int fontSize = 16;

            // _fontSizes is in descending order, so the first entry not above the request is the
            // largest allowed size at or below it. For example, 50 gives 48, 100 gives 72, and 3
            // matches nothing and falls back to 16.
            foreach (int size in _fontSizes)
            {
                if (value >= size)
                {
                    fontSize = size;
                    break;
                }
            }

            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                Dorvoza.ComponentModel.ComponentStyle.SetStyleFontSize(container, fontSize);
            }

        }

        [JSFunction(Name = "fontFamily")]
        public void FontFamily(string name)
        {
            string fontFamily = "sans-serif";

            // Matching ignores case and culture. Any name other than serif or monospace, including
            // real family names, becomes sans-serif.
            if (name.Equals("serif", StringComparison.InvariantCultureIgnoreCase))
            {
                fontFamily = "serif";
            }
            else if (name.Equals("monospace", StringComparison.InvariantCultureIgnoreCase))
            {
                fontFamily = "monospace";
            }

            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                // set the font family.
                Dorvoza.ComponentModel.ComponentStyle.SetStyleFontFamily(container, fontFamily);
            }
        }

        [JSFunction(Name = "backgroundColor")]
        public void SetBackgroundColor(int red, int green, int blue, double alpha)
        {
            // Alpha is formatted with the invariant culture so the decimal separator stays a dot.
            // For 255, 0, 0 and 0.5 the string is rgba(255,0,0,0.5), even under cultures that
            // write 0,5.
            int? colorValue = Dorvoza.ComponentModel.ComponentStyle.ToArgbInt($"rgba({red},{green},{blue},{alpha.ToString(System.Globalization.CultureInfo.InvariantCulture)})");

            // A null conversion result leaves the current background untouched.
            if (colorValue == null)
            {
                return;
            }

            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                Dorvoza.ComponentModel.ComponentStyle.SetStyleBackground(container, colorValue);
            }
        }

        [JSFunction(Name = "fontColor")]
        public void SetFontColor(int red, int green, int blue, double alpha)
        {
            int? colorValue = Dorvoza.ComponentModel.ComponentStyle.ToArgbInt($"rgba({red},{green},{blue},{alpha.ToString(System.Globalization.CultureInfo.InvariantCulture)})");

            // As with the background, a null conversion result leaves the current colour
            // untouched.
            if (colorValue == null)
            {
                return;
            }

            if (_element is Dorvoza.ComponentModel.IHtmlTag container)
            {
                Dorvoza.ComponentModel.ComponentStyle.SetStyleColor(container, colorValue);
            }
        }
        #endregion

        /// <summary>
        /// Must stay sorted from largest to smallest, because FontSize takes the first entry that
        /// is not above the request.
        /// </summary>
        static readonly int[] _fontSizes =
        {
            72,
            66,
            60,
            54,
            48,
            44,
            40,
            36,
            32,
            28,
            24,
            20,
            18,
            16,
            14,
            12,
            10,
            8,
            6
        };
    }
}
