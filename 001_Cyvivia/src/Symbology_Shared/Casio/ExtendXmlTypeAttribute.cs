using System;

namespace Symbology_Shared.Casio
{
    /// <summary>
    /// Names the type of a settings enum, for the serializers that write the scanner settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class ExtendXmlTypeAttribute : Attribute
    {
        public ExtendXmlTypeAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
