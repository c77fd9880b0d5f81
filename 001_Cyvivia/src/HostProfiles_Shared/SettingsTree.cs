using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Symbology_Shared;

namespace HostProfiles_Shared
{
    /// <summary>
    /// Copies and compares a profile through its public settable properties, the same members
    /// XmlSerializer saves, so a member added later is copied and compared without more code.
    /// Strings and value types are values; lists and settings objects are walked member by
    /// member; scanner settings copy themselves with DeepClone.
    /// </summary>
    internal static class SettingsTree
    {
        public static void CopyMembers(object from, object to)
        {
            foreach (var property in Settable(from.GetType()))
            {
                property.SetValue(to, Copy(property.GetValue(from)));
            }
        }

        /// <summary>
        /// Equal when every settable member is equal, lists item by item in order. The member
        /// named skipped is left out on this level only.
        /// </summary>
        public static bool AreEqual(object a, object b, string skipped = null)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            if (a.GetType() != b.GetType())
            {
                return false;
            }
            if (a is string || a.GetType().IsValueType)
            {
                return a.Equals(b);
            }
            if (a is IList listA)
            {
                var listB = (IList)b;
                return listA.Count == listB.Count && Enumerable.Range(0, listA.Count).All(i => AreEqual(listA[i], listB[i]));
            }
            return Settable(a.GetType()).Where(p => p.Name != skipped).All(p => AreEqual(p.GetValue(a), p.GetValue(b)));
        }

        private static object Copy(object value)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is ScannerSetting scannerSetting)
            {
                return scannerSetting.DeepClone();
            }
            var copy = Activator.CreateInstance(value.GetType());
            if (value is IList list)
            {
                foreach (var item in list)
                {
                    ((IList)copy).Add(Copy(item));
                }
            }
            else
            {
                CopyMembers(value, copy);
            }
            return copy;
        }

        private static IEnumerable<PropertyInfo> Settable(Type type)
        {
            return type.GetProperties().Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
        }
    }
}
