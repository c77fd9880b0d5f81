/*
 * Converts intents between Jurassic JavaScript objects and a C# record, in both directions.
 * ParseObjectInstanceAsIntent reads optional string properties, a categories array and an extras
 * array. Each extra in that array carries a name, a value and an optional type tag, and its value
 * is converted to int, bool or string, or to an array of one of those.
 * ConstructObjectInstanceFromJSIntent goes the other way but writes only the result code, data,
 * mime type and extras. It tags each extra with a type string so that parsing the object again
 * picks the same conversion. Both directions share the property-name constants.
 */
using Jurassic;
using Jurassic.Library;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velocity.Scripting
{
    public class JavascriptIntent
    {
        /// <summary>
        /// One named extra. After parsing, Value holds an int, bool or string, or an int[], bool[]
        /// or string[].
        /// </summary>
        public struct IntentExtra
        {
            public string Name;
            public object Value;
        }

        /// <summary>
        /// Following types as string representation
        /// </summary>
        public const string StringType = "string";
        /// <summary>
        /// Tags read from and written to an extra's "type" property. Any other tag falls through
        /// the parser's switch, and the type is then inferred from the value.
        /// </summary>
        public const string IntegerType = "integer";
        public const string BooleanType = "boolean";

        /// <summary>
        /// Properties present in Javascript Objects representing intents
        /// </summary>
        public const string ClassProperty      = "class";
        public const string PackageProperty    = "package";
        public const string ActionProperty     = "action";
        public const string CategoryProperty   = "categories";
        public const string ExtrasProperty     = "extras";
        public const string ResultProperty     = "result";
        public const string DataProperty       = "data";
        public const string NameProperty       = "name";
        public const string ValueProperty      = "value";
        public const string TypeProperty       = "type";
        public const string MimeTypeProperty   = "mime";

        public string ClassName;
        public string PackageName;
        public string ActionName;
        public string DataUri;
        public string MimeType;
        /// <summary>
        /// True only when both class and package are non-blank. This is independent of
        /// IsActionIntent, so an intent can satisfy both.
        /// </summary>
        public bool IsActivityItent
        {
            get { return !string.IsNullOrWhiteSpace(ClassName) && !string.IsNullOrWhiteSpace(PackageName); }
        }
        public bool IsActionIntent
        {
            get { return !string.IsNullOrWhiteSpace(ActionName); }
        }
        /// <summary>
        /// Written to the "result" property by ConstructObjectInstanceFromJSIntent; the parser
        /// never reads it.
        /// </summary>
        public int ResultCode = 0;

        public List<string> Categories = new List<string>();
        public List<IntentExtra> Extras = new List<IntentExtra>();

        /// <summary>
        /// Each scalar property is read only when HasProperty finds it, so an absent key leaves the
        /// field null instead of converting a missing value.
        /// </summary>
        public static JavascriptIntent ParseObjectInstanceAsIntent(ObjectInstance intent)
        {
            var ret = new JavascriptIntent
            {
                ClassName   = intent.HasProperty(ClassProperty)   ? TypeConverter.ToString(intent.GetPropertyValue(ClassProperty))   : null,
                PackageName = intent.HasProperty(PackageProperty) ? TypeConverter.ToString(intent.GetPropertyValue(PackageProperty)) : null,
                ActionName  = intent.HasProperty(ActionProperty)  ? TypeConverter.ToString(intent.GetPropertyValue(ActionProperty))  : null,
                DataUri     = intent.HasProperty(DataProperty)    ? TypeConverter.ToString(intent.GetPropertyValue(DataProperty))    : null,
                MimeType    = intent.HasProperty(MimeTypeProperty)? TypeConverter.ToString(intent.GetPropertyValue(MimeTypeProperty)): null
            };

            // Extract categories
            if (intent.GetPropertyValue(CategoryProperty) is ArrayInstance categories)
            {
                // Every element goes through TypeConverter.ToString, so numeric categories become
                // their string form. If "categories" is absent or not an array, the list stays
                // empty.
                foreach (var category in categories.ElementValues.Select(e => TypeConverter.ToString(e)))
                {
                    ret.Categories.Add(category);
                }
            }

            // Extract extras
            if (intent.GetPropertyValue(ExtrasProperty) is ArrayInstance extras)
            {
                foreach (var extra in extras.ElementValues.Select(e => e as ObjectInstance))
                {
                    // The name is null when absent. The type string is compared only against the
                    // three tag constants below.
                    var xName  = extra.HasProperty(NameProperty) ? TypeConverter.ToString(extra.GetPropertyValue(NameProperty)) : null;
                    var xValue = extra.GetPropertyValue(ValueProperty);
                    var xType  = TypeConverter.ToString(extra.GetPropertyValue(TypeProperty));

                    ArrayInstance xArray = null;

                    Type xExplicitType = null;
                    // An array value is set aside so that the conversion is applied per element
                    // rather than to the array as a whole.
                    if (xValue is ArrayInstance)
                        xArray = xValue as ArrayInstance;

                    if (xType != null)
                    {
                        switch (xType) {
                            case StringType:  xExplicitType = typeof(string);  break;
                            case IntegerType: xExplicitType = typeof(int);     break;
                            case BooleanType: xExplicitType = typeof(bool);    break;
                        }
                    }

                    // Inference uses the value or, for arrays, only the first element. For
                    // example, 3 infers integer, [true, false] infers boolean and "abc" infers
                    // string. An empty array has a null first element and so infers string, which
                    // yields an empty string[].
                    if (xExplicitType == null)
                    {
                        Object xElement = xArray?.ElementValues.FirstOrDefault();
                        // Jurassic may hold a script number as either double or int, so both map
                        // to integer, including numbers with a fractional part.
                        if (xValue is double || xValue is int || xElement is double || xElement is int)
                        {
                            xExplicitType = typeof(int);
                        }
                        else if (xValue is bool || xElement is bool)
                        {
                            xExplicitType = typeof(bool);
                        }
                        else
                        {
                            xExplicitType = typeof(string);
                        }
                    }

                    // A scalar becomes one converted object. An array becomes a typed C# array
                    // with each element converted, so {value: [1, 2], type: "integer"} gives int[]
                    // {1, 2}.
                    if (xArray == null)
                        xValue = TypeConverter.ConvertTo(intent.Engine, xValue, xExplicitType);
                    else if (xExplicitType == typeof(int))
                        xValue = xArray.ElementValues.Select(v => TypeConverter.ConvertTo<int>(intent.Engine, v)).ToArray();
                    else if (xExplicitType == typeof(bool))
                        xValue = xArray.ElementValues.Select(v => TypeConverter.ConvertTo<bool>(intent.Engine, v)).ToArray();
                    else
                        xValue = xArray.ElementValues.Select(v => TypeConverter.ConvertTo<string>(intent.Engine, v)).ToArray();

                    ret.Extras.Add(new IntentExtra
                    {
                        Name  = xName,
                        Value = xValue
                    });
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a fresh script object from the record. Class, package, action and categories are
        /// not written, so this output does not carry them back into a later parse.
        /// </summary>
        public static ObjectInstance ConstructObjectInstanceFromJSIntent(ScriptEngine jurassicEngine, JavascriptIntent intent)
        {
            ObjectInstance xIntent = jurassicEngine.Object.Construct();

            // The final false asks Jurassic not to throw if the property cannot be set.
            xIntent.SetPropertyValue(ResultProperty, intent.ResultCode, false);

            // Data and mime are added only when non-empty, so scripts see them as absent rather
            // than as empty strings.
            if (!string.IsNullOrEmpty(intent.DataUri))
                xIntent.SetPropertyValue(DataProperty, intent.DataUri, false);

            if (!string.IsNullOrEmpty(intent.MimeType))
                xIntent.SetPropertyValue(MimeTypeProperty, intent.MimeType, false);

            // The extras array is always attached, even when the intent has no extras.
            ArrayInstance xExtras = jurassicEngine.Array.Construct();

            foreach (var extra in intent.Extras)
            {
                ObjectInstance ext = jurassicEngine.Object.Construct();
                    ext.SetPropertyValue(NameProperty, extra.Name, false);

                // Arrays are matched by exact element type. Each element is pushed into a new
                // script array, and the matching type tag is set.
                if (extra.Value is Int32[])
                {
                    ArrayInstance xIAry = jurassicEngine.Array.New();
                    foreach (var element in (extra.Value as Int32[]))
                        xIAry.Push(element);
                    ext.SetPropertyValue(ValueProperty, xIAry, false);
                    ext.SetPropertyValue(TypeProperty, IntegerType, false);
                }
                else if (extra.Value is string[])
                {
                    ArrayInstance xIStr = jurassicEngine.Array.New();
                    foreach (var element in (extra.Value as string[]))
                        xIStr.Push(element);
                    ext.SetPropertyValue(ValueProperty, xIStr, false);
                    ext.SetPropertyValue(TypeProperty, StringType, false);
                }

                else if (extra.Value is Boolean[])
                {
                    ArrayInstance xIBool = jurassicEngine.Array.New();
                    foreach (var element in (extra.Value as Boolean[]))
                        xIBool.Push(element);
                    ext.SetPropertyValue(ValueProperty, xIBool, false);
                    ext.SetPropertyValue(TypeProperty, BooleanType, false);
                }
                else
                {
                    // Scalar values are stored as they are. Only string, int and bool receive a
                    // type tag, so a value of any other type is left for the parser to infer.
                    ext.SetPropertyValue(ValueProperty, extra.Value, false);

                    if (extra.Value is string)
                        ext.SetPropertyValue(TypeProperty, StringType, false);
                    else if (extra.Value is int)
                        ext.SetPropertyValue(TypeProperty, IntegerType, false);
                    else if (extra.Value is bool)
                        ext.SetPropertyValue(TypeProperty, BooleanType, false);
                }

                // The static Push appends ext to the end of xExtras.
                ArrayInstance.Push(xExtras, ext);
            }

            xIntent.SetPropertyValue(ExtrasProperty, xExtras, false);

            return xIntent;
        }
    }
}
