using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Symbology_Shared
{
    /// <summary>
    /// Reads the texts that enum members carry in EnumMember attributes.
    /// </summary>
    public static class EnumHelpers
    {
        /// <summary>
        /// The EnumMember text of the member of enumType that value names; null when value names no
        /// member or the member has no such text.
        /// </summary>
        public static string GetEnumMemberAttrValue(Type enumType, object value)
        {
            var name = Enum.GetName(enumType, value);
            if (name == null)
            {
                return null;
            }
            return enumType.GetField(name).GetCustomAttribute<EnumMemberAttribute>()?.Value;
        }
    }
}
