/*
 * Backs a dialog for editing a keyboard's styles. It takes the keyboard view model's style list,
 * selects a style, and offers fixed choices for font weight and feedback. InitialKeyboarStyle must
 * run first, because until then Styles, Selected and both option lists are null.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;

namespace Cyvivia.ViewModels
{
	public class StyleDialogViewModel : ViewModelBase
	{
		ObservableCollection<string> _fontWeightOptions;
		ObservableCollection<string> _feedbackOptions;
		ObservableCollection<StyleViewModel> _styles;
		StyleViewModel _selected;
		bool _canDelete;

		public static readonly string DEFAULT_STYLE_NAME = "normal";

		public ObservableCollection<string> FontWeightOptions
		{
			get
			{
				return _fontWeightOptions;
			}
		}

		public ObservableCollection<string> FeedbackOptions
		{
			get
			{
				return _feedbackOptions;
			}
		}

		public ObservableCollection<StyleViewModel> Styles
		{
			get
			{
				return _styles;
			}
		}

		public StyleViewModel Selected
		{
			get
			{
				return _selected;
			}
			set
			{
				_selected = value;
				OnPropertyChanged("Selected");
				OnPropertyChanged("CanDelete");
			}
		}

		public bool CanDelete
		{
			get
			{
				// Deleting is allowed only when a style is selected, there is more than one style,
				// and the selected name is not "normal". For example, two styles with "bold"
				// selected gives true, while a single style, or "normal" selected, gives false.
				if(_selected != null && _styles.Count() > 1 && !DEFAULT_STYLE_NAME.Equals(_selected.Name))
				{	// Cannot delete last style
					_canDelete = true;
				}
				else
				{
					_canDelete = false;
				}

				return _canDelete;
			}
		}

		/// <summary>
		/// Writes the fields directly, so no property-change notifications are raised. When the
		/// list is empty, a "normal" style is created through the keyboard view model; otherwise
		/// the first style is selected. Each call rebuilds both option lists.
		/// </summary>
		public void InitialKeyboarStyle(KeyboardViewModel k)
		{
			_styles = k.Styles;
			if(_styles.Count == 0)
			{	// Create default style for nondefined keyboards
				_selected = k.CreateNewStyle(DEFAULT_STYLE_NAME);
			}
			else
			{
				_selected = k.Styles.First();
			}
			_fontWeightOptions = new ObservableCollection<string>();
			_fontWeightOptions.Add("normal");
			_fontWeightOptions.Add("bold");

			_feedbackOptions = new ObservableCollection<string>();
			_feedbackOptions.Add("none");
			_feedbackOptions.Add("short buzz");
			_feedbackOptions.Add("long buzz");
			_feedbackOptions.Add("buzz-buzz");
			_feedbackOptions.Add("buzz-buzz-buzz");
		}
	}
}
