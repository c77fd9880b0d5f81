/*
 * Hosts the property panel for the selected element, with two view models: one for element
 * properties and one for the workflow panel. Clicks and keys either call methods on those view
 * models or show dialogs first and pass the result on. Both view models are created in the
 * constructor, loaded when the control loads and unloaded when it unloads. The script grid
 * handlers keep the row selection and keyboard focus in place after a delete. Enter or a
 * double-click on a row opens the scripts screen on that script.
 */
using System;
using System.Media;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvivia.Classes;
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using Microsoft.Win32;
using Dorvoza.ComponentModel;
using Xceed.Wpf.Toolkit;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ListView = System.Windows.Controls.ListView;
using MessageBox = System.Windows.MessageBox;
using TabControl = System.Windows.Controls.TabControl;
using TextBox = System.Windows.Controls.TextBox;
using Task = System.Threading.Tasks.Task;

namespace Cyvivia.Views;

public partial class PropertyElementControl
{
    /// <summary>
    /// Backs CarrotVisibility so it can be bound or styled from XAML; it defaults to Visible.
    /// </summary>
    public static readonly DependencyProperty CarrotVisibilityProperty =
        DependencyProperty.Register("CarrotVisibility", typeof(Visibility), typeof(PropertyElementControl),
            new PropertyMetadata(Visibility.Visible));

    /// <summary>
    /// Offers PNG, JPG and GIF files first, with an "All files" fallback as the second filter
    /// entry.
    /// </summary>
    private const string dialogFilter = "Image Files (*.png;*.jpg;*.gif)|*.png;*.jpg;*.gif|All files (*.*)|*.*";

    public PropertyElementControl()
    {
        // The DataContext is set before InitializeComponent, so bindings built from the XAML
        // resolve against this view model from the start.
        DataContext = new PropertyElementViewModel();
        InitializeComponent();
        // WorkflowProperties is a named XAML element and only exists after InitializeComponent, so
        // its separate view model must be assigned here, after that call.
        WorkflowProperties.DataContext = new WorkflowViewModel();
    }

    public Visibility CarrotVisibility
    {
        get => (Visibility)GetValue(CarrotVisibilityProperty);
        set => SetValue(CarrotVisibilityProperty, value);
    }

    /// <summary>
    /// Raised with empty EventArgs when the collapse button is clicked; the hosting view decides
    /// what collapsing means.
    /// </summary>
    public event EventHandler CollapseButtonClicked;

    /// <summary>
    /// Pairs with the Unloaded handler: each view model's Load here is matched by its Unload there.
    /// </summary>
    private void PropertyElementControl_Loaded(object sender, RoutedEventArgs e)
    {
        (DataContext as PropertyElementViewModel).Load();
        ((WorkflowViewModel)WorkflowProperties.DataContext).Load();
    }

    private void PropertyElementControl_Unloaded(object sender, RoutedEventArgs e)
    {
        (DataContext as PropertyElementViewModel).Unload();
        ((WorkflowViewModel)WorkflowProperties.DataContext).Unload();
    }

    private void btnPromptForLogoImage_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFileDialog();
        dialog.Filter = dialogFilter;
        if (dialog.ShowDialog() == true)
        {
            // The chosen path is only stored on the view model; nothing is read or copied here.
            if (DataContext is PropertyElementViewModel vm) vm.LogoImageFile = dialog.FileName;
        }
    }

    private void DeleteScreenButton_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is PropertyElementViewModel vm)
        {
            // Predictive screens delete at once, with no prompt about a template.
            if (ScreenService.Service.IsCurrentScreenPredictive == true)
            {
                vm.DeleteScreenCommand.Execute(null);
                return;
            }

            // Cancel is the default result, so closing the box deletes nothing. Yes deletes the
            // template and then the screen, No deletes only the screen.
            switch (MessageBox.Show(
                        AppResources.Properties.Resources.ThereIsATemplateAssociatedWithThisScreen +
                        ".\n" + AppResources.Properties.Resources.WouldYouLikeToDeleteItAsWell,
                        AppResources.Properties.Resources.DeleteTemplate + "?", MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Warning, MessageBoxResult.Cancel))
            {
                case MessageBoxResult.Yes: vm.DeleteTemplateCommand.Execute(null);
                    vm.DeleteScreenCommand.Execute(null);
                    break;
                case MessageBoxResult.No: vm.DeleteScreenCommand.Execute(null);
                    break;
            }
        }
    }


    private void WorkflowListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }


    private void AddListenActionButton_Click(object sender, RoutedEventArgs e)
    {
        (WorkflowListBox.DataContext as WorkflowViewModel).AddListenAction();
        // Selects the last entry in the list right after the add.
        WorkflowListBox.SelectedIndex = WorkflowListBox.Items.Count - 1;
    }

    private void AddSpeakActionButton_Click(object sender, RoutedEventArgs e)
    {
        (WorkflowListBox.DataContext as WorkflowViewModel).AddSpeakAction();
        WorkflowListBox.SelectedIndex = WorkflowListBox.Items.Count - 1;
    }

    private void RemoveButton_Open(object sender, RoutedEventArgs e)
    {
        // Adjust the width of the optional remove all button, make it fit to the size of the Split Button.
        RemoveAllButton.Width = RemoveButton.ActualWidth - 20;
    }

    /// <summary>
    /// With the context menu open, Remove takes out its selected item; otherwise the selected
    /// element.
    /// </summary>
    private void RemoveButton_Click(object sender, RoutedEventArgs e)
    {
        var vm = DataContext as PropertyElementViewModel;
        // When the context menu is being edited, removal goes to the context menu panel's own view
        // model and the selected component is left alone.
        if (vm.IsContextMenu)
        {
            (ContextMenuPanel.DataContext as ContextMenuViewModel).RemoveSelected();
            return;
        }
        vm.RemoveSelectedComponent();
    }

    private void RemoveAllButton_Click(object sender, RoutedEventArgs e)
    {
        // Closes the split button's dropdown before the removal runs.
        RemoveButton.IsOpen = false;
        (DataContext as PropertyElementViewModel).RemoveAllComponents();
    }

    private void CollapseButton_Click(object sender, RoutedEventArgs e)
    {
        // The null-conditional call makes a click with no subscribers do nothing.
        CollapseButtonClicked?.Invoke(this, new EventArgs());
    }

    private void ScriptsGrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Both key actions index Items by SelectedIndex, so they need a selected row to exist.
        if (!ScriptsGrid.HasItems || ScriptsGrid.SelectedItem == null) return;

        // Pressing the delete key while the scope component is in focus will trigger the delete command on the View Model
        if (e.Key == Key.Delete)
        {
            DeleteScript();
        }
        
        // Pressing the enter key while the scope component is in focus will trigger jump and scope command on the View Model
        else if (e.Key == Key.Return) JumpToScriptAndScope();
    }

    private void DeleteScopeButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (ScriptsGrid.SelectedItem == null) return;
        DeleteScript();
    }

    private void ScriptsGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (ScriptsGrid.SelectedItem == null) return;
        JumpToScriptAndScope();
    }

    /// <summary>
    /// The user must accept the disclaimer before any file dialog opens. Cancel is the default, so
    /// dismissing the box also aborts.
    /// </summary>
    private void ImportCSSButton_Click(object sender, RoutedEventArgs e)
    {
        if (MessageBox.Show(AppResources.Properties.Resources.CustomCSSDisclaimer,
                AppResources.Properties.Resources.Disclaimer, MessageBoxButton.OKCancel, MessageBoxImage.Warning, 
                MessageBoxResult.Cancel) == MessageBoxResult.Cancel)
        {
            return; // user canceled disclaimer
        }

        var fs = new OpenFileDialog
        {
            Filter = AppResources.Properties.Resources.ImportCss + " (*.css)|*.css",
            FilterIndex = 1
        };

        if (fs.ShowDialog() == true)
        {
            var toast = new ToastNotification();
            var vm = DataContext as PropertyElementViewModel;
            // The view model returns the message to show. If the DataContext is not a
            // PropertyElementViewModel, the toast shows with no text.
            toast.NotificationTextBlock.Text = vm?.ImportCustomCss(fs.FileName);
            toast.Show();
        }
    }

    private void ExportCSSButton_Click(object sender, RoutedEventArgs e)
    {
        var fs = new SaveFileDialog
        {
            Filter = AppResources.Properties.Resources.ExportCss + " (*.css)|*.css",
            FilterIndex = 1
        };
        if (fs.ShowDialog() == true)
        {
            var toast = new ToastNotification();
            var vm = DataContext as PropertyElementViewModel;
            toast.NotificationTextBlock.Text = vm?.ExportCustomCss(fs.FileName);
            toast.Show();
        }
    }

    private void DeleteCSSButton_Click(object sender, RoutedEventArgs e)
    {
        // No is the default button, so only an explicit Yes deletes the CSS.
        if (MessageBox.Show(AppResources.Properties.Resources.DoYouWantToDeleteCurrentCSS,
                AppResources.Properties.Resources.ConfirmMessage,
                MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
        {
            var vm = DataContext as PropertyElementViewModel;
            vm?.DeleteCurrentCss();
        }
    }

    private void RestrictToNumbersOnly(object sender, TextCompositionEventArgs e)
    {
        var regex = new Regex("[^0-9]+");
        // Marks input as handled, so it is dropped, when the typed text contains any non-digit.
        // For example, "7" gets through but "a" or "-" does not.
        e.Handled = regex.IsMatch(e.Text);
    }

    /// <summary>
    /// Callers ensure a row is selected, because the item to delete is read through SelectedIndex.
    /// </summary>
    private void DeleteScript()
    {
        var oldSelectedIndex = ScriptsGrid.SelectedIndex;
        (DataContext as PropertyElementViewModel)?.DeleteScript(ScriptsGrid.Items[ScriptsGrid.SelectedIndex] as
            PropertyElementViewModel.Scripts);
        if (!ScriptsGrid.HasItems) return;
        // Keeps the selection at the same position, or moves it to the new last row. For example,
        // with 3 rows and index 2 deleted, 2 rows remain; 2 >= 2, so index 1 is selected.
        if (oldSelectedIndex >= ScriptsGrid.Items.Count) oldSelectedIndex -= 1;
        ScriptsGrid.SelectedIndex = oldSelectedIndex;
        // The row container may not be generated yet (for example, when it is scrolled out of
        // view). Scrolling and updating layout realizes it so focus can be moved.
        var dataGridRow = (DataGridRow)ScriptsGrid.ItemContainerGenerator.ContainerFromIndex(ScriptsGrid.SelectedIndex);
        if (dataGridRow == null)
        {
            ScriptsGrid.ScrollIntoView(ScriptsGrid.Items[ScriptsGrid.SelectedIndex]);
            ScriptsGrid.UpdateLayout();
            dataGridRow = (DataGridRow)ScriptsGrid.ItemContainerGenerator.ContainerFromIndex(ScriptsGrid.SelectedIndex);
        }

        // Moves keyboard focus into the selected row, so Delete can be pressed again to remove the
        // next script.
        dataGridRow.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
    }

    private void JumpToScriptAndScope()
    {
        (DataContext as PropertyElementViewModel)?.SetSelectedScript(
            ScriptsGrid.Items[ScriptsGrid.SelectedIndex] as PropertyElementViewModel.Scripts);
        // The selected script is set on the view model before the scripts screen is shown, so the
        // screen opens on that script.
        ProjectManager.Instance.ShowScriptsScreen();
    }
}
