/*
 * Adds ScreenLocation to the expression engine's string coercion: such targets go through
 * ScreenLocation.Parse, and every other type falls back to the base converter.
 */
using System;
using Odysseus.EL.Misc;
using Dorvoza.Screen;

namespace Dorvoza.Template.Find
{
    public class CustomTypeConverter : TypeConverterImpl
    {
        protected override object coerceStringToType(string value, Type type)
        {
            if (type == typeof(ScreenLocation))
            {
                return ScreenLocation.Parse(value);
            }
            return base.coerceStringToType(value, type);
        }
    }
}
