using System.Collections.Generic;

namespace Dorvoza.ComponentBuilder
{
    /// <summary>
    /// Compares two TokenCollections and sorts them by
    /// their LeftScreenRow. If the first TC has the smaller
    /// LeftScreenRow, then 1 is returned. If the second TC
    /// has the smaller LeftScreenRow, then -1 is returned.
    /// If Compare returns 0, these TCs are equal.
    /// </summary>
    public class SortCollectionByRightMostColumn : IComparer<TokenCollection>
    {
        /// <summary>
        /// Compares two token collections.
        /// </summary>
        /// <param name="tc1">The first token collection to compare.</param>
        /// <param name="tc2">The second token collection to compare.</param>
        /// <returns>If tc1 has the smaller LeftScreenRow, 1 is returned. If tc2 has the smaller LeftScreenRow, -1 is returned. else, 0 is returned.</returns>
        public int Compare(TokenCollection tc1, TokenCollection tc2)
        {
            // The order is reversed from the usual ascending one, so sorting puts the larger
            // LeftScreenRow first. Collections with the same LeftScreenRow compare as equal, and
            // their relative order depends on the sort used.
            if (tc1.LeftScreenRow < tc2.LeftScreenRow)
                return 1;
            if (tc1.LeftScreenRow > tc2.LeftScreenRow)
                return -1;
            return 0;
        }
    }
}
