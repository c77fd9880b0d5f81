/*
 * Wraps a ComponentType with a display name taken from the application's resource strings, and a
 * selectable flag that raises a change notification. The type and name are set once in the
 * constructor and have private setters. Only IsSelectable can change afterwards.
 */
using Dorvoza.ComponentModel;

namespace Cyvivia.Classes
{
	public class ElementType : NotifyPropertyChanged
	{
		public ElementType(ComponentType type)
		{
			ComponentType = type;
			Name = GetComponentLabel(type);
			// The field already starts as true, so this assignment hits the equality check in the
			// setter and raises no notification.
			IsSelectable = true;
		}

		public ComponentType ComponentType { get; private set; }
		public string Name { get; private set; }

		private bool isSelectable = true;
		public bool IsSelectable
		{
			get { return isSelectable; }
			set
			{
				// Assigning the value the property already holds returns early, so listeners hear
				// only real changes.
				if (value != isSelectable)
				{
					isSelectable = value;
					OnPropertyChanged("IsSelectable");
				}
			}
		}

		/// <summary>
		/// The constructor calls this once and stores the result in Name. A later change to the
		/// resource strings' culture does not update an existing instance.
		/// </summary>
		private string GetComponentLabel(ComponentType type)
		{
			switch (type)
			{
				case ComponentType.Header: return AppResources.Properties.Resources.ComponentType_Header;
				case ComponentType.DataLabel: return AppResources.Properties.Resources.ComponentType_DataLabel;
				case ComponentType.DataValue: return AppResources.Properties.Resources.ComponentType_DataValue;
				case ComponentType.Field: return AppResources.Properties.Resources.ComponentType_Field;
				case ComponentType.MenuItem: return AppResources.Properties.Resources.ComponentType_MenuItem;
				case ComponentType.Button: return AppResources.Properties.Resources.ComponentType_Button;
				case ComponentType.Shortcut: return AppResources.Properties.Resources.ComponentType_Shortcut;
				case ComponentType.ErrorMessage: return AppResources.Properties.Resources.ComponentType_ErrorMessage;
				case ComponentType.WarningMessage: return AppResources.Properties.Resources.ComponentType_WarningMessage;
				case ComponentType.InfoMessage: return AppResources.Properties.Resources.ComponentType_InfoMessage;
				case ComponentType.Image: return AppResources.Properties.Resources.ComponentType_Image;
				// Any enum value without its own case above gets the Unknown label rather than an
				// exception.
				default: return AppResources.Properties.Resources.ComponentType_Unknown;
			}
		}
	}
}
