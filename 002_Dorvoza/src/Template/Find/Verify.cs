/*
 * Supplies the screen-test functions that template expressions call by name. Each one reads the
 * screen through TemplateMatcher's thread-local reader, which Match sets before evaluation.
 * orderMatch and cursorZone also leave the key-text locations they found and the zones they
 * checked in thread-local lists, which the caller can read after the match; reset clears both
 * lists. MapInContext registers the public static methods with the expression context.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Odysseus.EL.Util;
using Dorvoza.Screen;

namespace Dorvoza.Template.Find
{
    public static class Verify
    {
        public static ThreadLocal<List<ScreenLocation>> FoundKeyTextLocations = new ThreadLocal<List<ScreenLocation>>();
        public static ThreadLocal<List<ScreenLocation>> FoundCursorZoneLocations = new ThreadLocal<List<ScreenLocation>>();

        public static void reset()
        {
            FoundKeyTextLocations.Value = null;
            FoundCursorZoneLocations.Value = null;
        }

        public static bool verifyText(ScreenLocation location, string text)
        {
            var reader = TemplateMatcher.MyScreenReader.Value;
            if (reader != null)
            {
                var result = reader.GetText(location, text.Length, false);
                // Reads exactly text.Length characters at the location and compares them exactly,
                // so the screen must hold the same characters in the same case.
                return result != null && result.Equals(text);
            }
            return false;
        }

        public static bool notEmpty(ScreenLocation location)
        {
            var reader = TemplateMatcher.MyScreenReader.Value;
            return reader != null && !string.IsNullOrEmpty(reader.GetText(location, false).TrimEnd());
        }

        public static bool orderMatch(params string[] matchStrings)
        {
            var reader = TemplateMatcher.MyScreenReader.Value;
            FoundKeyTextLocations.Value = new List<ScreenLocation>();

            // Each search resumes where the previous match ended, so the strings must appear in
            // the given order. Reader positions are zero-based, while the stored locations add one
            // to row and column.
            int foundRow = 0, foundColumn = 0;
            foreach (var match in matchStrings)
            {
                int foundLength;
                if (reader.ForwardFindText(ref foundRow, ref foundColumn, out foundLength, match))
                {
                    FoundKeyTextLocations.Value.Add(new ScreenLocation(foundRow + 1, foundColumn + 1, foundLength));
                    foundColumn += foundLength;
                }
                else
                    return false;
            }
            return true;
        }

        public static bool cursorZone(params ScreenLocation[] locations)
        {
            var screenData = TemplateMatcher.MyScreenReader.Value.ScreenData;
            FoundCursorZoneLocations.Value = new List<ScreenLocation>(locations);

            var row = screenData.CursorRow;
            var col = screenData.CursorColumn;

            foreach (var location in locations)
            {
                if (location.Contains(row, col, screenData.ScreenColumns))
                {
                    return true;
                }
            }
            return false;
        }

        public static void MapInContext(SimpleContext context)
        {
            foreach (var method in typeof(Verify).GetMethods())
            {
                // The static test excludes the instance methods inherited from object, and the
                // name test keeps this registration method out of expressions.
                if (method.IsPublic && method.IsStatic && method.Name != "MapInContext")
                {
                    context.setFunction(null, method.Name, method);
                }
            }
        }
    }
}
