/*
 * Lets the page edit the current screen template. It forwards selection, moves, span groups, table
 * placement, column widths and text stretching to ScreenService.Service or to the ModernScreen
 * held in _browser. Calls that change the template are queued onto the application's dispatcher
 * with BeginInvoke, so they return before the change runs. Plain getters and setters on _browser
 * run on the calling thread instead. After a move, span-group creation, table placement or column
 * resize, CheckForValidElement drops a selection that no longer exists. All of those but table
 * placement then refresh the selected component to match the new layout.
 */
using log4net;
using System;
using System.Windows;
using System.Windows.Threading;
using Dorvoza.ComponentModel;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Classes.JavaScript
{
    public class ComponentEditApi
    {
        public const string Name = "componentEdit";
        private static readonly ILog log = LogManager.GetLogger("velocity.console.JavaScript");
        /// <summary>
        /// The one screen every call reads from and writes to; it is set once in the constructor.
        /// </summary>
        private ModernScreen _browser;

        public ComponentEditApi(ModernScreen browser)
        {
            _browser = browser;
        }

        public void SelectComponent(string componentId)
        {
            // Stored directly, not through the dispatcher, so this runs on whatever thread the
            // call arrives on.
            _browser.SelectedComponentId = componentId;
            log.Debug("Received componentId: " + componentId);
        }

        /// <summary>
        /// Selects the current template's context menu, which has no element on the page. It is
        /// raised again when it already is the selection, so that the menu opens again after Done.
        /// </summary>
        public void SelectContextMenu()
        {
            RunOnMainThread(() =>
            {
                var menu = ScreenService.Service.GetContextMenu();
                if (_browser.SelectedComponent == menu)
                {
                    _browser.RefreshSelectedComponent();
                }
                else
                {
                    _browser.UpdateSelectedComponent(menu);
                }
            });
        }

        public string GetSelectedComponent()
        {
            return _browser.SelectedComponentId;
        }

        /// <summary>
        /// BeginInvoke does not wait. The action runs later on the UI thread in queue order, and an
        /// exception inside it surfaces on that thread, not to the caller.
        /// </summary>
        private void RunOnMainThread(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        public void MoveComponent(string componentId, string afterComponentId, string spanGroupId)
        {
            RunOnMainThread(() =>
            {
                // move the component

                ScreenService.Service.MoveComponent(componentId, afterComponentId, spanGroupId);

                // Runs after the move, so a selection the move removed falls back to the template
                // before the refresh below uses it.
                CheckForValidElement();

                _browser.RefreshSelectedComponent();
            });
        }

        /// <summary>
        /// Returns without queueing anything when either id is null; otherwise asks the service to
        /// form a span group from the dragged item at the drop target.
        /// </summary>
        public void CreateSpanGroup(string dropTargetId, string draggedItemId)
        {
            // sanity
            if (dropTargetId == null || draggedItemId == null)
                return;

            RunOnMainThread(() =>
            {
                ScreenService.Service.CreateSpanGroupAt(dropTargetId, draggedItemId);

                CheckForValidElement();

                _browser.RefreshSelectedComponent();
            });
        }

        public void MoveToTable(string componentId, string tableId, int row, int column)
        {
            RunOnMainThread(() =>
            {
                // Only the selection check follows here; the selected component is not refreshed.
                ScreenService.Service.MoveToTable(componentId, tableId, row, column);

                CheckForValidElement();
            });
        }

        public void UpdateColumnSize(string tableId, int columnIndex, double percentage)
        {
            RunOnMainThread(() =>
            {
                log.Debug(
                    $"tableId: {tableId}, columnIndex: {columnIndex}, percentage: {percentage}");

                ScreenService.Service.UpdateColumnSize(tableId, columnIndex, percentage);

                CheckForValidElement();

                _browser.RefreshSelectedComponent();

            });
        }

        public void RememberScroll(int top)
        {
            _browser.RememberTop = top;
        }

        public int GetCachedScrollTop()
        {
            return _browser.RememberTop;
        }

        public bool GetPreviewMode()
        {
            return _browser.PreviewMode;
        }

        public void SpeakThisElement(string componentId)
        {
            _browser.SpeakThisElement(componentId);
        }

        /// <summary>
        /// Needs the dispatcher thread, as every caller here runs it inside RunOnMainThread. With
        /// no current template it does nothing. If FindComponent can no longer locate the selected
        /// id, the template itself becomes the selection. A null selected id is left alone.
        /// </summary>
        private void CheckForValidElement()
        {
            ScreenTemplate screenTemplate = ScreenService.Service.CurrentScreenTemplate;

            if (screenTemplate == null)
                return;

            if (_browser.SelectedComponentId != null &&
                screenTemplate.FindComponent(_browser.SelectedComponentId) == null)
            {
                _browser.SelectedComponent = screenTemplate;
            }
        }

        public void UpdateText(string stretchSide, int row, int column)
        {
            // Only "left" and "right", in any letter case, do anything; other values are ignored,
            // and a null stretchSide throws before any work is queued.
            if (stretchSide.Equals("left", StringComparison.CurrentCultureIgnoreCase))
            {
                // The selected component is read now, on the calling thread, and captured by the
                // queued action, so a selection change before it runs does not redirect the edit.
                IComponent selected = Resources.Controls.ConvertedScreen
                     .Screen.SelectedComponent;
                RunOnMainThread(() =>
                {
                    ScreenService.Service.UpdateTextStart(selected, row, column);
                });

            }
            else if (stretchSide.Equals("right", StringComparison.CurrentCultureIgnoreCase))
            {
                IComponent selected = Resources.Controls.ConvertedScreen
                    .Screen.SelectedComponent;
                RunOnMainThread(() =>
                {
                    ScreenService.Service.UpdateTextEnd(selected, row, column);
                });
            }
        }
    }
}
