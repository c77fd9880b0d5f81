using System.Linq;

using Dorvoza.ComponentModel;

namespace Dorvoza.Screen
{
    /// <summary>
    /// Builds the ordered list of 1-based cursor zones for a screen, from host fields when present,
    /// otherwise from field components.
    /// </summary>
    public static class CursorZoneSelector
    {
        public static System.Collections.Generic.List<ScreenLocation> Select(ListComponentContainer container, IScreenData screenData)
        {
            System.Collections.Generic.List<ScreenLocation> cursorZoneItems = new System.Collections.Generic.List<ScreenLocation>();

            int cursorRow = screenData.CursorRow;
            int cursorColumn = screenData.CursorColumn;
            int maxCols = screenData.ScreenColumns;
            bool cursorInZone = false;
            ScreenField[] fields = screenData.ScreenFields;

            if (fields != null && fields.Length > 0)
            {
                // Get the component fields:
                foreach (ScreenField field in fields)
                {
                    // Screen fields are 0-based, while ScreenLocation rows and columns are
                    // 1-based, so both get one added.
                    ScreenLocation item = new ScreenLocation(field.StartRow + 1, field.StartCol + 1, field.Length);
                    cursorZoneItems.Add(item);
                    if (item.Contains(cursorRow, cursorColumn, maxCols)) cursorInZone = true;
                }
            }
            else
            {
                ScreenLocation lastFieldComponent = null;
                // use the ListComponentItems instead
                foreach (IComponent c in container)
                {
                    if (c is FieldComponent)
                    {
                        FieldComponent item = c as FieldComponent;
                        int itemMaxLength = 0;

                        // A MaxLength that is missing or not a number leaves itemMaxLength at 0,
                        // so the zone runs to the end of the line.
                        int.TryParse(item.MaxLength, out itemMaxLength);

                        ScreenLocation fieldLoc;
                        if (itemMaxLength > 0)
                        {
                            // Some story components don't discover that a field is protected without
                            // having an extra column (the left bracket in the template).  A screen design
                            // should *not* set the asterisk toggle if possible, but sometimes it's unavoidable.
                            // In this case, we'll extend the length by one just to cover the case of a story
                            // component not finding this protected field.
                            if (item.ScreenCol + itemMaxLength + 1 <= maxCols)
                            {
                                fieldLoc = new ScreenLocation(item.ScreenRow + 1, item.ScreenCol + 1, itemMaxLength + 1);
                            }
                            else
                            {
                                fieldLoc = new ScreenLocation(item.ScreenRow + 1, item.ScreenCol + 1, itemMaxLength);
                            }
                        }
                        else
                        {
                            fieldLoc = new ScreenLocation(item.ScreenRow + 1, item.ScreenCol + 1);
                        }

                        // there are instances where two components can be on the same line on the screen wrapping around.
                        // in this case, remove one of the components:
                        if (lastFieldComponent != null
                            && fieldLoc.Row == lastFieldComponent.Row
                            && lastFieldComponent.Column + lastFieldComponent.Length(screenData.ScreenColumns) > fieldLoc.Column) {

                            cursorZoneItems.RemoveAt(cursorZoneItems.Count - 1);
                            cursorZoneItems.Add(new ScreenLocation(lastFieldComponent.Row, lastFieldComponent.Column, lastFieldComponent.Length(screenData.ScreenColumns) - 1));
                        }

                        lastFieldComponent = fieldLoc;
                        cursorZoneItems.Add(fieldLoc);
                        if (fieldLoc.Contains(cursorRow, cursorColumn, maxCols)) cursorInZone = true;
                    }
                }
            }

            // The cursor position always ends up inside some zone, added as a one-column zone when
            // no field covers it.
            if (cursorZoneItems.Count == 0 || !cursorInZone)
            {
                // no components with updates at this point?
                // Insert a location at the cursor position:
                int insertionPoint = cursorZoneItems.FindIndex(l => l.Row > cursorRow+1 || (l.Row == cursorRow+1 && l.Column > cursorColumn+1));

                if (insertionPoint >= 0) {
                    cursorZoneItems.Insert(insertionPoint, new ScreenLocation(cursorRow + 1, cursorColumn + 1, 1));
                }
                else {
                    cursorZoneItems.Add(new ScreenLocation(cursorRow + 1, cursorColumn + 1, 1));
                }
            }
            return cursorZoneItems;
        }

        /// <summary>
        /// Builds cursorZone('[r,c:l]',...) from the locations' ToString forms; an empty sequence
        /// gives null, not an empty call.
        /// </summary>
        public static string AsExpression(System.Collections.Generic.IEnumerable<ScreenLocation> locations)
        {
            System.Text.StringBuilder badScreenExpression = new System.Text.StringBuilder();
            if (!locations.Any()) return null;
            bool isFirst = true;
            badScreenExpression.Append("cursorZone(");
            foreach (ScreenLocation itemLocation in locations)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    badScreenExpression.Append(",");
                }
                badScreenExpression.Append('\'');
                badScreenExpression.Append(itemLocation);
                badScreenExpression.Append('\'');
            }
            badScreenExpression.Append(")");

            return badScreenExpression.ToString();
        }
    }
}
