/*
 * Writes a CSS stylesheet for a screen template to the given writer. It first writes a body rule
 * using the template's background color, passing "#333333" as the default argument. It then adds a
 * class rule for each IHtmlTag component that has both a Style and a ClassName. For each
 * TableComponent with an alternating row color, it also writes an odd-row background rule.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Dorvoza.ComponentModel
{
    public static class BuildThemeCss
    {
        public static void Build( ScreenTemplate template, StreamWriter stream )
        {
            // A null template writes nothing at all, not even the body rule.
            if (template == null) return;

            string backgroundColor = ComponentStyle.GetStyle( template, "background-color", "#333333" );
            stream.Write( "body { background-color:" );
            stream.Write( backgroundColor );
            stream.WriteLine( ";}" );

            //Go over all components
            foreach (var component in template)
            {
                if (component is IHtmlTag)
                {
                    var comp = component as IHtmlTag;
                    string className = comp.ClassName;

                    //Write the style only if we have something in the style
                    if (!string.IsNullOrEmpty( comp.Style ) && !string.IsNullOrEmpty( className ))
                    {
                        // The rule is written as ".ClassName {Style}" with Style inserted
                        // verbatim, so Style must already hold CSS declarations such as
                        // "color:red;".
                        stream.Write( '.' );
                        stream.Write( className );
                        stream.Write( " {" );
                        stream.Write( comp.Style );
                        stream.WriteLine( "}" );
                    }
                }

                //special cases
                if (component is TableComponent)
                {
                    TableComponent tableComp = component as TableComponent;
                    if (!string.IsNullOrEmpty( tableComp.AlternatingRowColor ))
                    {
                        //Try to convert color into rgba to apply background-color on row & column
                        try
                        {
                            // Remove(0, 1) drops the first character, the expected '#', before the
                            // rest is parsed as hex: "#FF0000" becomes "FF0000", which is
                            // 16711680. A lone "#" leaves an empty string, and non-hex text also
                            // fails; both raise FormatException, which is swallowed, so no row
                            // rule is written. Each table adds its own rule for the same selector,
                            // so with several tables the last one written wins in CSS.
                            int alternatingColor = int.Parse( tableComp.AlternatingRowColor.Remove( 0, 1 ), System.Globalization.NumberStyles.HexNumber );
                            stream.Write( "table.ModernTable tr.row-odd {background-color:" );
                            stream.Write( ComponentStyle.ToRgbaString( alternatingColor ) );
                            stream.WriteLine( ";}" );
                        }
                        catch (FormatException) { }
                    }
                }
            }
        }
    }
}
