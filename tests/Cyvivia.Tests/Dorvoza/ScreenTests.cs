/*
 * Checks how screen locations parse and which cells they cover, and how the reader runs past the
 * end of an 80-column row into the next.
 */
using Dorvoza.Screen;
using Xunit;

namespace Cyvivia.Tests.Dorvoza
{
    public class ScreenTests
    {
        [Fact]
        public void LocationsParseFromShorthandAndCoverTheirCells()
        {
            Assert.Equal("[3,1]", ScreenLocation.Parse("[3]").ToString());
            Assert.Equal("[3,4]", ScreenLocation.Parse("[3,4]").ToString());
            var location = ScreenLocation.Parse("[ 3 , 4 : 5 ]");
            Assert.Equal("[3,4:5]", location.ToString());
            Assert.Null(ScreenLocation.Parse("3,4"));

            // Contains takes a zero-based row and column, so [3,4:5] covers row 2, columns 3 to 7.
            Assert.True(location.Contains(2, 3, 80));
            Assert.True(location.Contains(2, 7, 80));
            Assert.False(location.Contains(2, 8, 80));
            // With no length, the location runs to the end of the row: 80 - 4 + 1 = 77.
            Assert.Equal(77, ScreenLocation.Parse("[1,4]").Length(80));
        }

        [Fact]
        public void ReaderWrapsRowsAndFindsTextFromAPosition()
        {
            var screen = RenderTests.Screen("", "QTY__");
            screen.SetText(0, 78, "AB");
            var reader = new ScreenReader(screen);

            Assert.Equal("ABQT", reader.GetText(new ScreenLocation(1, 79, 4)));
            Assert.Equal("QTY  ", reader.GetText(new ScreenLocation(2, 1, 5), true));

            int row = 0, col = 79, length;
            // The search starts at zero-based cell (0,79) and finds TY at (1,1); AB lies before
            // that point, so the next forward search fails.
            Assert.True(reader.ForwardFindText(ref row, ref col, out length, "TY"));
            Assert.Equal((1, 1, 2), (row, col, length));
            Assert.False(reader.ForwardFindText(ref row, ref col, out length, "AB"));
        }
    }
}
