/*
 * Holds a fixed keyboard definition in XML as a string constant. It has a keyboards root that
 * contains named styles and two named layouts.
 */
using System.Xml.Serialization;

namespace Cyvivia.Classes
{
	public class TestXml
	{
		/// <summary>
		/// A verbatim string, so each doubled quote is a single quote character in the XML. Each
		/// layout places buttons on a grid through x, y, w and h. Each button holds one key per
		/// modifier, and "*" is used as that modifier for single-key buttons. Keys refer to styles
		/// by name. In the numeric layout, the top row starts at x 0, 4 and 7 with widths 4, 3 and
		/// 3, so it spans columns 0 through 9. The lower row starts at x 0, 3 and 6 with widths 3,
		/// 3 and 4, which also spans 0 through 9. The "123" key's value names the numeric layout.
		/// </summary>
		public const string TestData = @"<?xml version=""1.0"" encoding=""utf-8""?>
<keyboards xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <style name=""normal"" textColor=""ffffff"" keyColor=""000000"" pressColor=""ff0000"" fontWeight=""bold"" />
  <style name=""disabled"" textColor=""999999"" keyColor=""505050"" pressColor=""505050"" fontWeight=""normal"" />
  <layout name=""alphabet"" defaultModifier=""normal"" defaultStyle=""normal"" percentOfScreen=""35"" selectorText=""abc"" rotateTo=""alphanum"" autoReturn=""false"" modes=""VT,port"" tags=""echo"" background=""333333"">
    <button x=""0"" y=""0"" h=""2"" w=""4"">
      <key modifier=""*"" content=""{image:scanner.png}"" value=""{special:scan}"" style=""normal"" />
    </button>
    <button x=""4"" y=""0"" h=""2"" w=""2"">
      <key modifier=""*"" content=""{image:arrow_left.png}"" value=""{hex:4B00}"" style=""disabled"" />
    </button>
    <button x=""6"" y=""0"" h=""2"" w=""4"">
      <key modifier=""*"" content=""123"" value=""{layout:numeric}"" style=""normal"" />
    </button>
    <button x=""0"" y=""2"" h=""2"" w=""2"">
      <key modifier=""normal"" content=""q"" value=""q"" style=""normal"">
        <longPressKey content=""x"" value=""x""/>
      </key>
      <key modifier=""shift"" content=""Q"" value=""Q"" style=""normal"" />
      <key modifier=""control"" content=""{hex:0011}"" style=""normal"" />
    </button>
    <button x=""2"" y=""2"" h=""2"" w=""2"">
      <key modifier=""normal"" content=""w"" value=""w"" style=""normal"" />
      <key modifier=""shift"" content=""W"" value=""W"" style=""normal"" />
      <key modifier=""control"" content=""{hex:0017}"" style=""normal"" />
    </button>
  </layout>
  <layout name=""numeric"" defaultModifier=""normal"" defaultStyle=""normal"" percentOfScreen=""35"" selectorText=""123"" rotateTo=""alphanum"" autoReturn=""false"" background=""333333"">
    <button x=""0"" y=""0"" h=""2"" w=""4"">
      <key modifier=""*"" content=""{image:scanner.png}"" value=""{special:scan}"" style=""normal"" />
    </button>
    <button x=""4"" y=""0"" h=""2"" w=""3"">
      <key modifier=""*"" content=""/"" value=""/"" style=""normal"" />
    </button>
    <button x=""7"" y=""0"" h=""2"" w=""3"">
      <key modifier=""*"" content=""1"" value=""1"" style=""normal"" />
    </button>
    <button x=""0"" y=""2"" h=""2"" w=""3"">
      <key modifier=""*"" content=""{image:keyboard.png}"" value=""{special:keyboard}"" style=""normal"" />
    </button>
    <button x=""3"" y=""2"" h=""2"" w=""3"">
      <key modifier=""*"" content=""Reset"" value=""{hex:001B}"" style=""normal"" />
    </button>
    <button x=""6"" y=""2"" h=""2"" w=""4"">
      <key modifier=""*"" content=""{image:return.png}"" value=""{hex:000A}"" style=""normal"" />
    </button>
  </layout>
</keyboards>";
	}
}
