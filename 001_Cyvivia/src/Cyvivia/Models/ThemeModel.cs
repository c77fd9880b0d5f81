/*
 * Groups the component settings that make up a theme: a screen template plus one component for
 * each element kind. Init is empty, so every slot stays null until it is assigned.
 */
using Dorvoza.ComponentModel;

namespace Cyvivia.Models
{
	public class ThemeModel
	{
		public ThemeModel()
		{
			Init();
		}

		public ScreenTemplate Screen { get; set; }

		public LogoComponent Logo { get; set; }

		public HeaderComponent Header { get; set; }

		public TextComponent DataLabel { get; set; }

		public TextComponent DataValue { get; set; }

		public FieldComponent Field { get; set; }

		public MenuItemComponent MenuItem { get; set; }

		public ButtonComponent Button { get; set; }

		public ImageComponent Image { get; set; }

		void Init()
		{

		}
	}
}
