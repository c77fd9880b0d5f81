/*
 * Checks the capture file format end to end: screens built in memory are written with
 * CaptureWriter and read back with CaptureReader, first from a temporary path and then from
 * damaged copies of the bytes held in memory. The first test compares every header value, tag,
 * field and cell of each screen in order. The second expects InvalidFile with an empty list for
 * broken input, and FileNotFound once the file is gone. Each test owns its temporary file and
 * deletes it in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CaptureReader_Shared;
using Dorvoza.Screen;
using Dorvoza.Text;
using Xunit;

namespace Cyvivia.Tests.Capture
{
    public class CaptureFileTests
    {
        /// <summary>
        /// Each cell gets its own attribute, so a cell read into the wrong place shows.
        /// </summary>
        private static ScreenData Screen(string name, int columns, params string[] lines)
        {
            // Rows equal the number of lines, but the column count is fixed by the caller, so a
            // line shorter than the width leaves its trailing cells unset.
            var screen = new ScreenData(lines.Length, columns) { Name = name };
            for (int row = 0; row < lines.Length; row++)
            {
                for (int col = 0; col < lines[row].Length; col++)
                {
                    // Row goes in the upper half and column in the lower: row 1, column 2 gives
                    // 0x10000 + 2 = 0x10002, so no two cells of a screen narrower than 65536
                    // columns share an attribute.
                    screen.SetCell(row, col, lines[row][col].ToString(), (TextAttribute)(uint)(0x10000 * row + col));
                }
            }
            return screen;
        }

        [Fact]
        public void WrittenScreensReadBackTheSameCellByCell()
        {
            ScreenData menu = Screen("Main menu", 12, "MAIN MENU", "Option: __", "");
            // A combining sequence, a NUL, a control character with a lone high surrogate, and a
            // tag holding a control character all have to survive the write and read unchanged.
            menu.SetCell(0, 10, "e\u0301", (TextAttribute)0x1010204u);
            menu.SetCell(2, 0, "\0", TextAttribute.None);
            menu.SetCell(2, 1, "\u0001\uD800", (TextAttribute)0x2000000u);
            menu.Tags.AddRange(new[] { "menu", "a\u0002b" });
            // The fields are added out of position order, and ScreenFields is compared in order
            // below, so the format has to keep them as written.
            menu.Fields.Add(new FieldItem(1, 8, 2, ScreenField.FieldTypes.NumericOnly));
            menu.Fields.Add(new FieldItem(0, 0, 9, ScreenField.FieldTypes.Protected));
            menu.CursorRow = 1;
            menu.CursorColumn = 8;
            ScreenData signOn = Screen("Sign on", 5, "User", "Pwd");
            signOn.CursorRow = 1;
            var written = new List<IScreenData> { menu, signOn };
            // GetTempFileName creates the file empty, so the writer must replace an existing file.
            string path = Path.GetTempFileName();
            try
            {
                Assert.True(CaptureWriter.WriteScreenData(written, path));
                List<IScreenData> read = CaptureReader.ReadScreenData(path, out CaptureReader.ScreenFileError result);

                Assert.Equal(CaptureReader.ScreenFileError.ScreenFileOK, result);
                Assert.Equal(written.Count, read.Count);
                // Zip pairs screens by position, so the read list must keep the written order; the
                // count check above catches extra or missing screens that Zip would silently drop.
                foreach (var (expected, actual) in written.Zip(read, (e, a) => (e, a)))
                {
                    Assert.Equal((expected.Name, expected.ScreenRows, expected.ScreenColumns, expected.CursorRow, expected.CursorColumn),
                        (actual.Name, actual.ScreenRows, actual.ScreenColumns, actual.CursorRow, actual.CursorColumn));
                    Assert.Equal(expected.Tags, actual.Tags);
                    Assert.Equal(expected.ScreenFields, actual.ScreenFields);
                    for (int row = 0; row < expected.ScreenRows; row++)
                    {
                        for (int col = 0; col < expected.ScreenColumns; col++)
                        {
                            // Every cell is compared, including ones Screen never set, such as
                            // columns 9 and 11 of the menu's first row.
                            Assert.Equal(expected.CharsAt(row, col), actual.CharsAt(row, col));
                            Assert.Equal(expected.AttributeAt(row, col), actual.AttributeAt(row, col));
                        }
                    }
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DamagedFileGivesAnErrorAndNoScreens()
        {
            string path = Path.GetTempFileName();
            try
            {
                Assert.True(CaptureWriter.WriteScreenData(new List<IScreenData> { Screen("Sign on", 5, "User", "Pwd") }, path));
                byte[] bytes = File.ReadAllBytes(path);
                // Half the bytes ends the document partway, which must give an error and not a
                // partial list.
                byte[] truncated = bytes.Take(bytes.Length / 2).ToArray();
                // Well-formed XML whose row has one cell fewer than its columns.
                byte[] cellMissing = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(bytes).Replace(" 0020\"", "\""));
                foreach (byte[] damaged in new[] { truncated, cellMissing })
                {
                    // Reading from a stream exercises the same error path without a file on disk.
                    List<IScreenData> read = CaptureReader.ReadScreenData(new MemoryStream(damaged), out CaptureReader.ScreenFileError result);

                    Assert.Equal(CaptureReader.ScreenFileError.InvalidFile, result);
                    Assert.Empty(read);
                }
                // Deleting here makes the same path missing; the second delete in finally is
                // harmless because File.Delete does not throw for a missing file.
                File.Delete(path);
                Assert.Empty(CaptureReader.ReadScreenData(path, out CaptureReader.ScreenFileError missing));
                Assert.Equal(CaptureReader.ScreenFileError.FileNotFound, missing);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
