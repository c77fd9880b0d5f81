/*
 * Provides the shared browser-based screen that shows a screen template and tracks which component
 * in it is selected. The constructor points the browser at an address, wires its load and focus
 * events, and exposes a "componentEdit" object to page scripts. Selection changes are announced
 * through one static event shared by every screen, with the sending screen as sender. A new
 * template resets the selection and scroll position and reloads the page. Main-frame loads are
 * reported to the screen service, at most once per second across all screens.
 */
using Dorvoza.ComponentModel;
using Cyvivia.Classes.JavaScript;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CefSharp;
using CefSharp.Wpf;

namespace Cyvivia.Classes.Controls
{
    public abstract class ModernScreen : ChromiumWebBrowser
    {
        /// <summary>
        /// This is null until content is pushed through Service_ModernScreenContentUpdated. The
        /// SelectedComponentId setter relies on it being set.
        /// </summary>
        protected ScreenTemplate _screenTemplate;
        private IComponent _selectedComponent;
        /// <summary>
        /// The field is static, so the one-second throttle on frame-load notifications is shared by
        /// every screen instance.
        /// </summary>
        private static DateTime _lastTime = DateTime.MinValue;

        ///<summary> <para>Sets the scroll position for the screen</para></summary>
        public int RememberTop { get; set; }

        ///<summary> <para>True/False for if the screen is in pre-workflow mode.</para></summary>
        public bool PreviewMode { get; set; }

        ///<summary> <para>True/False for if the screen has a context menu</para></summary>
        public bool AllowMenuOpen { get; set; }

        protected System.Windows.Controls.ContextMenu Menu { get; set; }

        #region --- Construction(WEB START)   -------------------------------

        public ModernScreen(string address) : base()
        {
            Address = address;
            Loaded += ModernScreen_Loaded;
            Unloaded += ModernScreen_Unloaded;
            base.LoadError += ModernScreen_LoadError;
            GotFocus += ModernScreen_GotFocus;
            LostFocus += ModernScreen_LostFocus;
            Initialized += ModernScreen_Initialized;
            base.FrameLoadEnd += ModernScreen_FrameLoadEnd;

            // The right-click developer menu is only reachable in debug mode. BuildMenu still
            // creates it in every mode.
            if(App.AllowDebugMode())
            {
                PreviewMouseRightButtonUp += ModernScreen_PreviewMouseRightButtonUp;
            }
            PreviewMode = false;
            AllowMenuOpen = true;
            // Legacy binding makes the registered object available to page scripts without the
            // page binding it first.
            JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;

            // The synchronous registration lets page script call ComponentEditApi directly and get
            // results back right away.
            JavascriptObjectRepository.Register("componentEdit", new ComponentEditApi(this), isAsync: false, options: null);

            RememberTop = 0;
            BuildMenu();
        }

        private void ModernScreen_FrameLoadEnd(object sender, FrameLoadEndEventArgs args)
        {
            // Subframe loads are ignored, so only a completed main document counts.
            if (args.Frame.IsMain)
            {
                if (this.PreviewMode)
                {
                    // In preview mode the page's scrollbars are hidden once the document has
                    // loaded.
                    this.ExecuteScriptAsync("document.body.style.overflow = 'hidden'");
                }
                // Example: if two screens finish loading 300 ms apart, only the first one calls
                // FinishFrameLoad.
                if ((DateTime.Now - _lastTime).TotalMilliseconds > 1000)
                {
                    ScreenService.Service.FinishFrameLoad(null);
                    _lastTime = DateTime.Now;
                }
            }
        }

        /// <summary> 
        ///     <para>Construct the base menu</para>
        /// </summary>
        protected virtual void BuildMenu()
        {
            Menu = new System.Windows.Controls.ContextMenu();

            Menu.Items.Add(new MenuItem { 
                Header = "Open Chromium Dev Tools", 
                Command = new RelayCommand((a) => this.ShowDevTools())  
            });
        }

        ///<summary> <para>Id to assigned to SelectedComponent and using ComponentContainer FindComponent(id) to find component by value.</para></summary> 
        public string SelectedComponentId
        {
            get
            {
                // Returns an empty string when nothing is selected or when the selection is not an
                // HTML tag.
                if (!(_selectedComponent is IHtmlTag signal))
                {
                    return "";
                }
                else
                {
                    return signal.Id;
                }
            }
            set
            {
                // The id is resolved against the current template, so a template must be loaded
                // first. An id that does not match is passed on to the event as whatever
                // FindComponent returns.
                _selectedComponent = _screenTemplate.FindComponent(value);

                // Simulate the component being selected on get from Chromium
                this.Dispatcher.Invoke(() => RaiseComponentSelectedEvent(_selectedComponent));
            }
        }

        public void RefreshSelectedComponent()
        {
            RaiseComponentSelectedEvent(SelectedComponent);
        }

        ///<summary> <para>Set SelectedComponent and run RaiseComponentSelectedEvent/Service_ReloadScreen</para></summary> 
        public IComponent SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                // Setting the same component again does nothing. A real change raises the
                // selection event and then reloads the page.
                if (_selectedComponent != value)
                {
                    _selectedComponent = value;
                    RaiseComponentSelectedEvent(_selectedComponent);
                    Service_ReloadScreen();
                }
            }
        }

        ///<summary> <para>Set SelectedComponent and raise Component event</para></summary> 
        public void UpdateSelectedComponent(IComponent value, UpdateModernScreenEventArgs updateEventArgs = null)
        {
            // Unlike the SelectedComponent setter, this does not reload the page. The callback can
            // adjust the event arguments, for example setting IsWorkflowItemSelected, before they
            // are raised.
            if (_selectedComponent != value)
            {
                _selectedComponent = value;
                var eventArgs = new ModernScreenEventArgs(value);
                updateEventArgs?.Invoke(eventArgs);
                RaiseComponentSelectedEvent(value, eventArgs);
            }
        }

        //Delegate & event declarations

        public delegate void ComponentSelectedEventHandler(object sender, ModernScreenEventArgs args);
        /// <summary>
        /// This event is static, so handlers receive selections from every screen and must use the
        /// sender to tell them apart.
        /// </summary>
        public static event ComponentSelectedEventHandler ComponentSelectedEvent;
        public delegate void UpdateModernScreenEventArgs(ModernScreenEventArgs args);


        /// <summary> 
        ///     <para>Raise Component event</para>
        /// </summary>
        private void RaiseComponentSelectedEvent(IComponent selectedComponent, ModernScreenEventArgs args = null)
        {
            // When no one is subscribed, no arguments are built and nothing is raised.
            if (ComponentSelectedEvent != null)
            {
                if (args == null)
                {
                    args = new ModernScreenEventArgs(selectedComponent);
                }
                //Raise event here
                ComponentSelectedEvent(this, args);
            }
        }

        #endregion  --------------------------------- WEB END)

        /// <summary>
        ///     <para>Preview for menu open event. Sets Menu PlacmentTarget and sets open to True</para>
        /// </summary>
        private void ModernScreen_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.AllowMenuOpen)
            {
                // The menu is anchored to the screen that received the right-click.
                this.Menu.PlacementTarget = sender as ModernScreen;
                Menu.IsOpen = true;
            }
        }

        /// <summary>
        ///     <para>Screen Loaded event handler</para>
        /// </summary>
        private void ModernScreen_Loaded(object sender, RoutedEventArgs e)
        {
        }

        ///<summary> <para>Screen Unloaded event handler</para></summary> 
        private void ModernScreen_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        ///     <para>Screen Load Error event handler</para>
        /// </summary>
        private void ModernScreen_LoadError(object sender, LoadErrorEventArgs e)
        {
        }

        /// <summary>
        ///     <para>Screen Initialized event handler</para>
        /// </summary>
        private void ModernScreen_Initialized(object sender, System.EventArgs e)
        {
            // If a template is already present when initialization finishes, it becomes the
            // selected component.
            if (this._screenTemplate != null)
            {
                this.SelectedComponent = this._screenTemplate;
            }
        }

        /// <summary> 
        ///     <para>Screen GotFocus event handler</para>
        /// </summary>
        private void ModernScreen_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary> 
        ///     <para>Screen LostFocus event handler</para>
        /// </summary>
        private void ModernScreen_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary> 
        ///     <para>Screen Content Updated WebService event handler</para>
        /// </summary>
        protected void Service_ModernScreenContentUpdated(object sender, ScreenTemplate template)
        {
            // A different template resets the selection to the whole template and scrolls back to
            // the top. Either way, the page is reloaded.
            if (_screenTemplate != template)
            {
                _screenTemplate = template;
                SelectedComponent = _screenTemplate;
                RememberTop = 0;
            }
            Service_ReloadScreen();
        }

        /// <summary> 
        ///     <para>Screen Reload method</para>
        /// </summary>
        public void Service_ReloadScreen()
        {
            // Calls made before the browser is initialized are ignored and do not queue a reload.
            if (IsBrowserInitialized)
            {
                this.Reload();
            }
        }

        ///<summary> <para>Run ScreenService SpeakThisElement(componentId) -> RaiseComponentSelected(speakWorkFlowAction)</para></summary> 
        public void SpeakThisElement(string componentId)
        {
            // Only a speak-workflow action result is raised as a selection. Any other result is
            // dropped.
            if (ScreenService.Service.SpeakThisElement(componentId) is SpeakWorkflowAction speakWorkFlowAction)
            {
                RaiseComponentSelectedEvent(speakWorkFlowAction);
            }
        }
    }

    /// <summary> 
    ///     <para>Singular Component wrapper to pass to events/methods</para>
    /// </summary>
    public class ModernScreenEventArgs : EventArgs
    {
        public IComponent Component;
        /// <summary>
        /// This defaults to false and is only set by an UpdateModernScreenEventArgs callback.
        /// </summary>
        public bool IsWorkflowItemSelected;

        public ModernScreenEventArgs(IComponent component)
        {
            Component = component;
        }
    }
}
