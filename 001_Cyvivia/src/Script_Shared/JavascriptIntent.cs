using System.Collections.Generic;
using Jurassic;
using Jurassic.Library;
using System;

using System.Linq;

namespace Script_Shared
{
    /// <summary>
    /// An android intent representation used by the Velocity Javascript interface.
    /// It is designed for conversion into Javascript objects using Jurassic, and is
    /// not used natively by the Velocity Console.
    /// </summary>
    public class JavascriptIntent
    {
        # region Constants
        public const string StringType = "string";
        public const string IntegerType = "integer";
        public const string BooleanType = "boolean";

        public const string ClassProperty = "class";
        public const string PackageProperty = "package";
        public const string ActionProperty = "action";
        public const string CategoryProperty = "categories";
        public const string ExtrasProperty = "extras";
        public const string ResultProperty = "result";

        //  Intent data Uri, such as webpage-url or file://
        public const string DataProperty = "data";

        //  Intent extra descriptors
        public const string NameProperty = "name";
        public const string ValueProperty = "value";
        public const string TypeProperty = "type";

        //  Intent data content-type
        public const string MimeTypeProperty = "mime";
        #endregion

        #region Fields
        public string ClassName = null;
        public string PackageName = null;
        public string ActionName = null;
        public string DataUri = null;
        public string MimeType = null;
        public List<String> Categories = new List<string>();
        public List<IntentExtra> Extras = new List<IntentExtra>();
        public int ResultCode = 0;
        #endregion

        /// <summary>
        /// Returns true when this intent is an Activity Intent.
        /// </summary>
        public bool IsActivityItent
        {
            get
            {
                // Both class and package must be non-blank for an activity intent; the action name
                // is not consulted.
                return !string.IsNullOrWhiteSpace(ClassName) && !string.IsNullOrWhiteSpace(PackageName);
            }
        }

        /// <summary>
        /// Returns true when this intent is an Action Intent, such as
        /// IDA_SESSION_DISCONNECT.
        /// </summary>
        public bool IsActionIntent
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ActionName);
            }
        }

        public struct IntentExtra
        {
            public string Name;
            public object Value;
        }

        /// <summary>
        /// Interprets the javascript intent object into our C# JS object.
        /// </summary>
        /// <param name="intent">Javascript object, usually a HostObjectImplementation.</param>
        /// <returns>Parsed javascript intent.</returns>
        public static JavascriptIntent ParseObjectInstanceAsIntent(ObjectInstance intent)
        {
            JavascriptIntent jsIntent = new JavascriptIntent();

            // These properties are expected to be strings; Jurassic returns Undefined for
            // missing properties, so absent or non-string entries become null.
            jsIntent.ClassName = intent.GetPropertyValue(ClassProperty) as string;
            jsIntent.PackageName = intent.GetPropertyValue(PackageProperty) as string;
            jsIntent.ActionName = intent.GetPropertyValue(ActionProperty) as string;

            //  get intent data uri and content-type, if any.
            jsIntent.DataUri = intent.GetPropertyValue(DataProperty) as string;
            jsIntent.MimeType = intent.GetPropertyValue(MimeTypeProperty) as string;

            //  parse out intent category property, if an array.
            ArrayInstance categoryArray = intent.GetPropertyValue(CategoryProperty) as ArrayInstance;
            if (categoryArray != null)
            {
                // Non-string category entries become null in the list rather than being skipped.
                foreach (string categoryString in categoryArray.ElementValues.Select(e => e as string))
                {
                    jsIntent.Categories.Add(categoryString);
                }
            }

            //  parse out intent extra property, if an array.
            ArrayInstance extrasArray = intent.GetPropertyValue(ExtrasProperty) as ArrayInstance;
            if (extrasArray != null)
            {
                // Each element is expected to be an object; a non-object element becomes null and
                // the property read below throws.
                foreach (ObjectInstance extra in extrasArray.ElementValues.Select(e => e as ObjectInstance))
                {
                    string name = (string)extra.GetPropertyValue(NameProperty);
                    object value = extra.GetPropertyValue(ValueProperty);
                    string type = extra.GetPropertyValue(TypeProperty) as string;

                    // An explicit type converts the value; without one the runtime type decides.
                    switch(type)
                    {
                        case StringType:
                            value = TypeConverter.ConvertTo<string>(intent.Engine, value);
                            break;
                        case IntegerType:
                            value = TypeConverter.ConvertTo<int>(intent.Engine, value);
                            break;
                        case BooleanType:
                            value = TypeConverter.ConvertTo<bool>(intent.Engine, value);
                            break;
                        default:
                            if (value is double || value is int)
                            {
                                // Untyped numbers are truncated to int, so 2.9 becomes 2.
                                value = value is double ? (int)(double)value : (int)value;
                            }
                            else if (value is bool)
                            {
                                value = (bool)(value);
                            }
                            else
                            {
                                // Any other untyped value, including objects, is stored as its
                                // string conversion.
                                value = TypeConverter.ConvertTo<string>(intent.Engine, value);
                            }
                            break;
                    }

                    jsIntent.Extras.Add(new IntentExtra() { Name = name, Value = value });
                }
            }

            return jsIntent;
        }

        /// <summary>
        /// Constructs a Javascript object from a C# JavascriptIntent.
        /// </summary>
        /// <param name="intent">JavascriptIntent to convert.</param>
        /// <returns>ObjectInstance Javascript object/intent.</returns>
        public static ObjectInstance ConstructObjectInstanceFromJSIntent(Jurassic.ScriptEngine jurassicEngine, JavascriptIntent intent)
        {
            ObjectInstance jsIntent = jurassicEngine.Object.Construct();

            // The result code is always set, defaulting to 0; data and mime appear only when
            // non-empty.
            jsIntent.SetPropertyValue(ResultProperty, intent.ResultCode, false);

            //  set intent uri and content-type, if any.
            if(!string.IsNullOrEmpty(intent.DataUri))
            {
                jsIntent.SetPropertyValue(DataProperty, intent.DataUri, false);
            }
            if(!string.IsNullOrEmpty(intent.MimeType))
            {
                jsIntent.SetPropertyValue(MimeTypeProperty, intent.MimeType, false);
            }

            ArrayInstance extras = jurassicEngine.Array.Construct(  );

            foreach (IntentExtra extra in intent.Extras)
            {
                ObjectInstance jsExtra = jurassicEngine.Object.Construct(  );

                jsExtra.SetPropertyValue(NameProperty, extra.Name, false);
                jsExtra.SetPropertyValue(ValueProperty, extra.Value, false);

                // Values of other types get no type property, so the script sees the extra
                // untyped.
                if (extra.Value is string )
                {
                    jsExtra.SetPropertyValue(TypeProperty, StringType, false);
                }
                else if (extra.Value is int)
                {
                    jsExtra.SetPropertyValue(TypeProperty, IntegerType, false);
                }
                else if (extra.Value is bool)
                {
                    jsExtra.SetPropertyValue(TypeProperty, BooleanType, false);
                }

                ArrayInstance.Push(extras, jsExtra);
            }

            jsIntent.SetPropertyValue(ExtrasProperty, extras, false);

            return jsIntent;
        }
    }
}
