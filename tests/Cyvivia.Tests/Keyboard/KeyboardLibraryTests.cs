/*
 * Loads the keyboard library and key pool shipped with the test binaries and checks that each is
 * consistent: every style, default style and layout reference that its layouts and keys use must
 * resolve within the same file.
 */
using System;
using System.IO;
using System.Linq;
using Dorvoza.Keyboard;
using Xunit;

namespace Cyvivia.Tests.KeyboardLibrary
{
    public class KeyboardLibraryTests
    {
        private static KeyboardSet LoadShipped(string file)
        {
            // Files are read from KeyboardEditor/Library under the test output directory, so they
            // must be copied there with the build.
            return KeyboardSet.Load(Path.Combine(AppContext.BaseDirectory, "KeyboardEditor", "Library", file));
        }

        [Fact]
        public void ShippedLibraryAndKeyPoolLoadWithTheStylesAndLayoutsTheirKeysName()
        {
            var library = LoadShipped("KeyboardLibrary.xml");
            var keyPool = LoadShipped("KeypoolLibrary.xml");

            foreach (var set in new[] { library, keyPool })
            {
                var styles = set.Styles.Select(style => style.Name).ToList();
                Assert.Contains("normal", styles);
                Assert.NotEmpty(set.Layouts);
                var keys = set.Layouts.SelectMany(layout => layout.Buttons).SelectMany(button => button.Keys).ToList();
                Assert.NotEmpty(keys);
                Assert.All(set.Layouts, layout => Assert.Contains(layout.DefaultStyle, styles));
                Assert.All(keys, key => Assert.Contains(key.Style, styles));
                // A key whose value begins with the layout prefix names a layout: the text after
                // the prefix, minus trailing braces, must be found by GetLayout.
                Assert.All(keys.Where(key => key.Value.StartsWith(KeyboardKey.ValueLayoutPrefix)),
                    key => Assert.NotNull(set.GetLayout(key.Value.Substring(KeyboardKey.ValueLayoutPrefix.Length).TrimEnd('}'))));
            }
            // Only the library's layouts, not the key pool's, must carry a port or land mode.
            Assert.All(library.Layouts, layout => Assert.True(layout.Modes.Contains("port") || layout.Modes.Contains("land")));
        }
    }
}
