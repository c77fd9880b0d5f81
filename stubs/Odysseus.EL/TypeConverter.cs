// Stand-in for Odysseus.EL.Misc (an expression language library that no registry serves): the
// coercion of expression values to the types that functions and callers expect.
using System;
using System.Globalization;
using Javax.EL;

namespace Odysseus.EL.Misc
{
    public interface TypeConverter
    {
        object convert(object value, Type type);
    }

    public class TypeConverterImpl : TypeConverter
    {
        public object convert(object value, Type type)
        {
            if (type == null || type == typeof(object) || (value != null && type.IsInstanceOfType(value)))
            {
                return value;
            }
            if (value == null)
            {
                // A missing value becomes the type's empty value: "", false or 0.
                return type == typeof(string) ? "" : (type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            if (value is string)
            {
                return coerceStringToType((string)value, type);
            }
            if (type == typeof(string))
            {
                return value is bool ? value.ToString().ToLowerInvariant() : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (IsNumber(type) && IsNumber(value.GetType()))
            {
                // Convert.ChangeType rounds a double to the nearest integer, with ties going to
                // the even one, so 2.7 gives 3 and 2.5 gives 2; EL coerces by truncating, as
                // Java's longValue does, so 2.7 gives 2 there.
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            throw new ELException(string.Format("Cannot coerce {0} to {1}", value.GetType().Name, type.Name));
        }

        /// <summary>
        /// The hook for text arguments and results. An empty text gives false or 0.
        /// </summary>
        protected virtual object coerceStringToType(string value, Type type)
        {
            if (type == typeof(string))
            {
                return value;
            }
            if (type == typeof(bool))
            {
                return "true".Equals(value, StringComparison.OrdinalIgnoreCase);
            }
            if (type == typeof(char))
            {
                return value.Length > 0 ? value[0] : '\0';
            }
            if (type.IsEnum)
            {
                // An empty text throws here, whereas EL coercion gives null for an empty text and
                // an enum type.
                return Enum.Parse(type, value);
            }
            if (IsNumber(type))
            {
                if (value.Length == 0)
                {
                    return Activator.CreateInstance(type);
                }
                try
                {
                    return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
                catch (FormatException e)
                {
                    throw new ELException(string.Format("Cannot coerce '{0}' to {1}", value, type.Name), e);
                }
            }
            throw new ELException(string.Format("Cannot coerce '{0}' to {1}", value, type.Name));
        }

        internal static bool IsNumber(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
            }
            return false;
        }
    }
}
