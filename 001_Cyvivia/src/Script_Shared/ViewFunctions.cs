/*
 * Publishes a View global that scripts call to insert resources, handle scan and key events,
 * navigate and show messages. The event handlers fill a ScriptParameters template from fields of
 * the event object, then build it, which substitutes the %s, %d and %ld markers in order. BuildUrl
 * and ApplyPath are a separate static path that resolves a target against the current URL with
 * UriBuilder.
 */
using System;
using Jurassic;
using Jurassic.Library;
using Dorvoza.Script;
using Dorvoza.TE.Util;


namespace Script_Shared
{
    public class ViewFunctions : ObjectInstance
    {
        /// <summary>
        /// Static, so it holds the instance from the latest Init call across all cores; a second
        /// Init overwrites it.
        /// </summary>
        private static ViewFunctions _instance;

        public ViewFunctions(ScriptEngine engine) : base(engine)
        {
            PopulateFunctions();
        }

        public static void Init(ScriptCore scriptCore)
        {
            _instance = new ViewFunctions(scriptCore.ScriptEngine);
            scriptCore.ScriptEngine.SetGlobalValue("View", _instance);
        }       

        [JSFunction(Name = "insertHtml")]
        public bool InsertHtml(string resourceRef, string atTag, string insertOrder, ObjectInstance matchingArgs)
        {
            // matchingArgs is null when the script omits it; otherwise its MATCH-URL and
            // MATCH-SOURCE properties are read as strings. The method returns true either way.
            if (matchingArgs != null)
            {
                TypeConverter.ToString(matchingArgs.GetPropertyValue("MATCH-URL"));
                TypeConverter.ToString(matchingArgs.GetPropertyValue("MATCH-SOURCE"));
            }
            return true;
        }

        [JSFunction(Name = "insertJavaScript")]
        public bool InsertJavaScript(string resourceRef, string atTag, string insertOrder, ObjectInstance matchingArgs)
        {
            if (matchingArgs != null)
            {
                TypeConverter.ToString(matchingArgs.GetPropertyValue("MATCH-URL"));
                TypeConverter.ToString(matchingArgs.GetPropertyValue("MATCH-SOURCE"));
            }
            return true;
        }

        [JSFunction(Name = "insertCss")]
        public bool InsertCss(string resourceRef, string atTag, string insertOrder, ObjectInstance matchingArgs)
        {
            if (matchingArgs != null)
            {
                TypeConverter.ToString(matchingArgs.GetPropertyValue("MATCH-URL"));
                TypeConverter.ToString(matchingArgs.GetPropertyValue("MATCH-SOURCE"));
            }
            return true;
        }


        [JSFunction(Name = "executeOnScan")]
        public bool ExecuteOnScan(ObjectInstance eventObject, string javaScript)
        {
            var parameters = new ScriptParameters(javaScript);
            // Three markers select the short layout: data, type, timestamp. Any other count fills
            // five slots: data, source, type, timestamp and the data length. The indexer drops
            // writes past Count and Build inserts nothing for unset slots, so a template with two
            // markers keeps only data and source. Example: data "abc" sets slot 4 to "3".
            if (parameters.Count == 3)
            {
                parameters[0] = JavaScriptUtil.EncodeJsString(eventObject["data"] as string, false, false);
                parameters[1] = JavaScriptUtil.EncodeJsString(eventObject["type"] as string, false, false);
                parameters[2] = JavaScriptUtil.EncodeJsString(eventObject["timestamp"] as string, false, false);
            }
            else
            {
                parameters[0] = JavaScriptUtil.EncodeJsString(eventObject["data"] as string, false, false);
                parameters[1] = JavaScriptUtil.EncodeJsString(eventObject["source"] as string, false, false);
                parameters[2] = JavaScriptUtil.EncodeJsString(eventObject["type"] as string, false, false);
                parameters[3] = JavaScriptUtil.EncodeJsString(eventObject["timestamp"] as string, false, false);
                parameters[4] = Length(eventObject["data"]);
            }

            parameters.Build();

            return true;
        }

        [JSFunction(Name = "executeOnAllKeys")]
        public bool ExecuteOnAllKeys(ObjectInstance eventObject, string javaScript)
        {
            var parameters = new ScriptParameters(javaScript);

            // keyCode must be a string on the event object; otherwise the cast passes null to the
            // helper.
            var keyId = KeyboardMigrationHelper.UpdateKeycode(eventObject["keyCode"] as string, false);

            // Only the first marker is filled; with no marker in the template, Count is 0 and this
            // write is ignored.
            parameters[0] = keyId;
            parameters.Build();
            return true;
        }

        private string Length(object data)
        {
            var str = data as string;

            // Non-string data counts as zero, so a number yields "0"; "12345" yields "5".
            return Convert.ToString((str == null) ? 0 : str.Length);
        }

        [JSFunction(Name = "navigate")]
        public bool Navigate(string target)
        {
            return false;
        }

        public static string BuildUrl(string currentUrl, string relativeUrl)
        {
            // These prefixes are matched case-insensitively and returned unchanged; "http" also
            // covers "https". A null relativeUrl throws here.
            if (relativeUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase)
                || relativeUrl.StartsWith("Javascript:", StringComparison.OrdinalIgnoreCase)
                || relativeUrl.StartsWith("ida:", StringComparison.OrdinalIgnoreCase)
                || relativeUrl.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
            {
                return relativeUrl;
            }

            var uriBuilder = new UriBuilder(currentUrl);

            // Url is absolute
            if (relativeUrl.StartsWith("/"))
            {
                return ApplyPath(uriBuilder, relativeUrl);
            }

            // relative path
            var cPath = uriBuilder.Path;
            // Trims the current path to its directory: "/app/page.html" gives pos 4 and "/app/",
            // while "/page" gives pos 0 and an empty prefix. With no slash, the path is kept
            // whole.
            var pos = cPath.LastIndexOf('/');
            if (pos == 0)
            {
                cPath = "";
            }
            else if (pos > 0)
            {
                cPath = cPath.Substring(0, pos + 1);
            }

            // Pure relative path.
            if (relativeUrl.StartsWith("./"))
            {
                // Only a leading "./" is stripped, so "/app/" plus "./x.html" becomes
                // "/app/x.html"; other forms are appended as they are.
                return ApplyPath(uriBuilder, cPath + relativeUrl.Substring(2));
            }

            return ApplyPath(uriBuilder, cPath + relativeUrl);
        }

        private static string ApplyPath(UriBuilder uriBuilder, string path)
        {
            var query = "";
            var fragment = "";
            // The fragment is split off before the query, so "a?x=1#top" gives fragment "top",
            // then query "x=1" and path "a".
            var hashPos = path.IndexOf('#');
            if (hashPos >= 0)
            {
                fragment = path.Substring(hashPos + 1);
                path = path.Substring(0, hashPos);
            }
            var queryPos = path.IndexOf('?');
            if (queryPos >= 0)
            {
                query = path.Substring(queryPos + 1);
                path = path.Substring(0, queryPos);
            }
            // Query and Fragment are always assigned, so any from currentUrl are replaced by empty
            // strings when path has none; scheme, host and port stay from currentUrl.
            uriBuilder.Path = path;
            uriBuilder.Query = query;
            uriBuilder.Fragment = fragment;
            return uriBuilder.ToString();
        }
		
        [JSFunction(Name = "evaluateJavascript")]
        public bool EvaluateJavascript(string javascript, FunctionInstance resultDelegate)
        {
            return false;
        }

        [JSFunction(Name = "evaluateJavascript")]
        public bool EvaluateJavascript(string javascript)
        {
            // Forwards with a null delegate, so both overloads of evaluateJavascript give the same
            // result.
            return EvaluateJavascript(javascript, null);
        }

        [JSFunction(Name="alert")]
        public void Alert(string message)
        {            
        }

        [JSFunction(Name = "toast")]
        public bool Toast(string message, bool longDisplay)
        {
            return false;
        }
    }
}
