/*
 * Presents the voice workflow of the current screen as a list of Speak and Listen items and lets
 * the view edit the selected action. Load and Unload attach and detach a handler for
 * ModernScreen.ComponentSelectedEvent. The handler records the selected workflow or action and
 * raises change notifications. Each read of WorkflowItems rebuilds the list from ScreenService's
 * workflow. WorkflowAction and WorkflowPhrase read and write the selected action's type and spoken
 * text, and the add and delete methods change both the displayed list and the workflow itself.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Cyvivia.Classes;
using Cyvivia.Models;
using Dorvoza.ComponentModel;
using Dorvoza.ScriptFramework;
using System.Windows.Controls;
using Cyvivia.Classes.Controls;

namespace Cyvivia.ViewModels
{
    /// <summary>
    /// Represents the Workflow ViewModel
    /// </summary>
    public class WorkflowViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Created on the first read of WorkflowItems and reused afterwards, so bound views keep
        /// the same collection instance.
        /// </summary>
        ObservableCollection<WorkflowItemViewModel> _workflowItems = null;

        public IComponent SelectedComponent { get; private set; }

        /// <summary>
        /// The event is static, so this instance stays reachable until Unload removes the handler.
        /// </summary>
        public void Load()
        {
            ModernScreen.ComponentSelectedEvent += UpdateComponentHandler;
        }

        public void Unload()
        {
            ModernScreen.ComponentSelectedEvent -= UpdateComponentHandler;
        }

        public void UpdateComponentHandler(object sender, ModernScreenEventArgs args)
        {
            // A component that is neither a Workflow nor a WorkflowAction sets this to null, which
            // makes WorkflowAction return 0 and WorkflowPhrase return null.
            SelectedComponent = args.Component as Workflow ?? args.Component as WorkflowAction as IComponent;
            // The list is rebuilt only when the selection is not a workflow item, so choosing an
            // item keeps the current list.
            if (!args.IsWorkflowItemSelected)
                OnPropertyChanged("WorkflowItems");
            OnPropertyChanged("WorkflowAction");
            OnPropertyChanged("WorkflowPhrase");
        }

        /// <summary>
        /// Each read clears and refills the list from the current workflow, so raising a change for
        /// WorkflowItems is what rebuilds it. Only Speak and Listen actions are listed; other types
        /// are skipped.
        /// </summary>
        public ObservableCollection<WorkflowItemViewModel> WorkflowItems
        {
            get
            {
                if (_workflowItems == null)
                {
                    _workflowItems = new ObservableCollection<WorkflowItemViewModel>();
                }
                else
                {
                    _workflowItems.Clear();
                }

                var workflow = ScreenService.Service.GetWorkflow();
                if (workflow != null)
                {
                    foreach (var wfAction in workflow.FindComponents<WorkflowAction>(false))
                    {
                        if (wfAction.Type == WorkflowActionTypes.Speak.ToString())
                        {
                            SpeakWorkflowViewModel viewModel = new SpeakWorkflowViewModel
                            {
                                Action = wfAction as SpeakWorkflowAction
                            };
                            _workflowItems.Add(viewModel);
                        }
                        else if (wfAction.Type == WorkflowActionTypes.Listen.ToString())
                        {
                            // A Listen item is paired with the project script whose function name
                            // matches the function called in its RunScript; when no script
                            // matches, ActionScript is null.
                            ListenWorkflowViewModel viewModel = new ListenWorkflowViewModel
                            {
                                Action = wfAction as ListenWorkflowAction,
                                ActionScript = ProjectManager.Instance.CurrentProject.Scripts.Find(
                                                                    s => s.FunctionName == ScriptMagic.GetFunctionName(wfAction.RunScript))
                            };

                            _workflowItems.Add(viewModel);
                        }
                    }
                }

                return _workflowItems;
            }
        }

        public int WorkflowAction
        {
            get
            {
                var action = SelectedComponent as WorkflowAction;
                // Maps the action's Type string to its WorkflowActionTypes value; a Type that is
                // not a member name makes Enum.Parse throw.
                if (action != null)
                    return (int)System.Enum.Parse(typeof(WorkflowActionTypes), action.Type);
                return 0;
            }

            set
            {
                var action = SelectedComponent as WorkflowAction;
                if (action != null)
                {
                    // GetName returns null for an integer that is not a member. The type then
                    // stays as it was, but the list is still rebuilt.
                    string enumName = System.Enum.GetName(typeof(WorkflowActionTypes), value);
                    if (enumName != null) action.Type = enumName;
                    OnPropertyChanged("WorkflowItems");
                }
            }
        }

        public string WorkflowPhrase
        {
            get
            {
                // The phrase is the first argument of the Voice.speak call in the script named by
                // the action's RunScript. It is null when the action is not a Speak action or no
                // script has that function name.
                var action = SelectedComponent as SpeakWorkflowAction;
                if (action != null)
                {
                    string funcName = ScriptMagic.GetFunctionName(action.RunScript);
                    var script = ProjectManager.Instance.CurrentProject.Scripts.Find(s => s.FunctionName == funcName);
                    if (script != null)
                    {
                        ScriptMagic magic = new ScriptMagic();
                        magic.Parse(script.ScriptText);
                        return magic.GetParameter("Voice.speak", 0);
                    }
                }

                return null;
            }

            set
            {
                var action = SelectedComponent as SpeakWorkflowAction;
                if (action != null)
                {
                    string funcName = ScriptMagic.GetFunctionName(action.RunScript);
                    var script = SpeakWorkflowViewModel.BuildTextToSpeechScript(value, funcName);
                    // RunScript is set only when the action had no function yet, so it then points
                    // to the newly built script; an existing function name is kept.
                    if(funcName == null)
                        action.RunScript = Dorvoza.ScriptFramework.ScriptMagic.GetFunctionCall(script);
                    OnPropertyChanged("WorkflowItems");
                }
            }
        }

        /// <summary>
        /// Requires WorkflowItems to have been read, since _workflowItems is created there. The new
        /// item is added to the list and to the workflow, and the screen template is updated;
        /// without a workflow nothing happens.
        /// </summary>
        public void AddListenAction()
        {
            var workflow = ScreenService.Service.GetWorkflow();
            if (workflow != null)
            {
                ListenWorkflowViewModel viewModel = new ListenWorkflowViewModel();
                viewModel.Init();
                _workflowItems.Add(viewModel);
                workflow.SmartAdd(viewModel.Action as IComponent);
                ScreenService.Service.UpdateScreenTemplate(false);
            }
        }

        /// <summary>
        /// Same steps as AddListenAction, for a Speak item.
        /// </summary>
        public void AddSpeakAction()
        {
            var workflow = ScreenService.Service.GetWorkflow();
            if (workflow != null)
            {
                SpeakWorkflowViewModel viewModel = new SpeakWorkflowViewModel();
                viewModel.Init();
                _workflowItems.Add(viewModel);
                workflow.SmartAdd(viewModel.Action as IComponent);
                ScreenService.Service.UpdateScreenTemplate(false);
            }
        }

        /// <summary>
        /// The parameter must be the ListBox that shows the items. After removal the selection
        /// moves to the previous index, or stays at 0: deleting the item at index 3 selects index
        /// 2.
        /// </summary>
        void DeleteWorkflowAction(object parameter)
        {
            ListBox listBox = parameter as ListBox;
            int savedIndex = listBox.SelectedIndex;
            WorkflowItemViewModel viewModel = (parameter as ListBox).SelectedItem as WorkflowItemViewModel;
            if(viewModel != null)
            {
                ScreenService.Service.RemoveWorkflow(viewModel.Action);
                OnPropertyChanged("WorkflowAction");
                OnPropertyChanged("WorkflowPhrase");
                _workflowItems.Remove(viewModel);
                listBox.SelectedIndex = savedIndex != 0 ? savedIndex - 1 : savedIndex;
            }
        }

        public ICommand DeleteWorkflowCommand
        {
            // A new command is created on each read, with no CanExecute check.
            get { return new RelayCommand((parameter) => this.DeleteWorkflowAction(parameter), null); }
        }
    }
}
