/*
 * Exposes the screen editor's state to the view, derived on each read from ScreenService: whether
 * the current screen is predictive, is a template, or has neither, and what to show in each case.
 * The constructor subscribes to ScreenService content updates and to ProjectManager match-key
 * updates, and re-raises property changes so bindings re-read these values. MatchKeyValue counts
 * the screens that match the current template and, as a side effect, sets MatchKeyVisibility,
 * which in turn drives MatchPredictiveVisibility.
 */
using Cyvivia.Classes;
using static Cyvivia.Resources.Controls.ConvertedScreen;
using System.Windows;
using Dorvoza.ComponentModel;
using AppResources;
using System;

namespace Cyvivia.ViewModels
{
	public class ScreenEditorViewModel : ViewModelBase
	{
		public ScreenEditorViewModel()
		{
			// Refreshes all four bindings that depend on the current screen's predictive state
			// whenever the screen content changes.
			ScreenService.ModernScreenContentUpdated += delegate
			{
				this.OnPropertyChanged("CurrentScreenPredictive");
				this.OnPropertyChanged("ScreenType");
				this.OnPropertyChanged("CurrentScreenTemplateVisibility");
				this.OnPropertyChanged("AddButtonsVisibility");
			};
			ProjectManager.Instance.OnUpdateMatchKeyValue += OnUpdateMatchKeyValue;
		}
		Visibility _matchKeyVisibility = Visibility.Hidden;

		public void AddDefaultTable()
		{
			IComponent newComponent = ScreenService.Service.CreateNewTable();
			// The is test fails only for null, so a null result leaves the selection unchanged.
			if(newComponent is IComponent)
			{
				Screen.SelectedComponent = newComponent;
			}
		}

		public void AddDefaultButton()
		{
			IComponent newComponent = ScreenService.Service.CreateNewButton();
			if(newComponent is IComponent)
			{
				Screen.SelectedComponent = newComponent;
			}
		}

		public bool? CurrentScreenPredictive
		{
			get
			{
				return ScreenService.Service.IsCurrentScreenPredictive;
			}
		}

		public bool CurrentTemplateIsNull
		{
			get
			{
				return !ScreenService.Service.IsCurrentScreenPredictive.HasValue;
			}
		}

		/// <summary>
		/// Maps null to null, true to the Predictive resource string and false to the Template
		/// resource string.
		/// </summary>
		public string ScreenType
		{
			get
			{
				if(!CurrentScreenPredictive.HasValue)
					return null;

				if(CurrentScreenPredictive.Value)
					return AppResources.Properties.Resources.Predictive;
				else
					return AppResources.Properties.Resources.Template;
			}
		}

		public Visibility CurrentScreenTemplateVisibility
		{
			get
			{
				// A null value counts as predictive here, so the template panel is shown only when
				// the value is false.
				if (CurrentScreenPredictive ?? true)
					return Visibility.Hidden;
				else
					return Visibility.Visible;
			}
		}

		public Visibility AddButtonsVisibility
		{
			get
			{
				// Visible whenever the predictive flag has a value, whether true or false.
				if(CurrentTemplateIsNull)
					return Visibility.Hidden;
				else
					return Visibility.Visible;
			}
		}

		public Visibility MatchKeyVisibility
		{
			get
			{
				return _matchKeyVisibility;
			}
			// Also raises a change for MatchPredictiveVisibility, because that property is derived
			// from this one.
			set
			{
				_matchKeyVisibility = value;

				OnPropertyChanged("MatchKeyVisibility");

				OnPropertyChanged(() => MatchPredictiveVisibility);
			}
		}

		public Visibility MatchPredictiveVisibility
		{
			get
			{
				// Returns the inverse: Hidden gives Visible, and Visible or Collapsed gives
				// Hidden.
				return (MatchKeyVisibility != Visibility.Hidden ? Visibility.Hidden : Visibility.Visible);
			}
		}

		/// <summary>
		/// Walks every screen and adds 1 when both its matched template and the current template
		/// exist and share a name; the match key is shown only for more than one match. For
		/// example, three screens with two matching the current template's name give "2" and
		/// Visible, while a single match gives "1" and Hidden. This runs on every read of
		/// MatchKeyValue.
		/// </summary>
		string GetMatchKeyValue()
		{
			var instance = ScreenService.Service;
			var screenData = instance.ScreenData;
			int matchKeyValue = 0;
			for(int i=0; i<screenData.Count; i++)
			{
				ScreenTemplate template = instance.GetTemplateMatchForScreen(i);
				matchKeyValue += (template != null && ScreenService.Service.CurrentScreenTemplate != null ? Convert.ToInt32(template.Name == ScreenService.Service.CurrentScreenTemplate.Name) : 0);
			}
			MatchKeyVisibility = matchKeyValue > 1 ? Visibility.Visible : Visibility.Hidden;
			return matchKeyValue.ToString();
		}

		public string MatchKeyValue
		{
			get
			{
				return GetMatchKeyValue();
			}
		}

		void OnUpdateMatchKeyValue()
		{
			// Raising MatchKeyValue makes the view re-read it, which recomputes the count and sets
			// MatchKeyVisibility.
			OnPropertyChanged(() => MatchKeyValue);
			OnPropertyChanged(() => MatchKeyVisibility);
		}

		public void SearchText()
		{
			// Runs only while the match key is shown, and searches for the current template's name
			// prefixed with "@".
			if(MatchKeyVisibility != Visibility.Hidden)
			{
				ProjectManager.Instance.DoUpdateSearchText("@" + ScreenService.Service.CurrentScreenTemplate.Name);
			}
		}
	}
}
