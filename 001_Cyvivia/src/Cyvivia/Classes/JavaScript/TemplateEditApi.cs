/*
 * Handles page script requests on the screen model: add and remove calls carry a row, column and
 * length or a prefixed element id, and each queues its work on the application dispatcher. There
 * ScreenService is changed and the browser reloaded; key text changes also refresh the match key,
 * and CreateElement selects the new component without reloading. GetString answers on the calling
 * thread.
 */
using System;
using AppResources.Properties;
using CefSharp;
using Cyvivia.Resources.Controls;

namespace Cyvivia.Classes.JavaScript
{
    using Resources = AppResources.Properties.Resources;
    /// <summary>
    /// Provides functionality for JavaScript code in the templateEdit.html file.
    /// Javascript calls these methods asynchronously and the functions are executed on the main application thread.
    /// </summary>
    public class TemplateEditApi
    {
        public const string Name = "templateApi";
        /// <summary>
        /// Element ids are a prefix plus an index, so "KeyText3" names key text 3 and
        /// "CursorZone12" names cursor zone 12.
        /// </summary>
        public const string KeyTextPrefix = "KeyText";
        public const string CursorZonePrefix = "CursorZone";
        readonly GreenScreen _browser;
        public TemplateEditApi(GreenScreen browser)
        {
            _browser = browser;
        }
        private void RunOnMainThread(Action action)
        {
            // BeginInvoke queues and returns at once, so the script call finishes before the
            // change runs, and errors inside surface on the dispatcher rather than to the caller.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
        }
        public void RemoveKeyText(string elementId)
        {
            // The id is parsed before anything is queued, so a non-numeric suffix makes int.Parse
            // throw to the caller and no change is made.
            var indexStr = elementId.Remove(0, KeyTextPrefix.Length);
            var index = int.Parse(indexStr);
            RunOnMainThread(() =>
            {
                ScreenService.Service.RemoveKeyText(index);
                _browser.Reload();
                ProjectManager.Instance.UpdateMatchKey();
            });
        }
        public void AddKeyText(int row, int column, int length)
        {
            RunOnMainThread(() =>
            {
                ScreenService.Service.AddKeyText(row, column, length);
                _browser.Reload();
                // The match key is refreshed after key text is added or removed.
                ProjectManager.Instance.UpdateMatchKey();
            });
        }
        public void RemoveCursorZone(string elementId)
        {
            var indexStr = elementId.Remove(0, CursorZonePrefix.Length);
            var index = int.Parse(indexStr);
            RunOnMainThread(() =>
            {
                var screenService = ScreenService.Service;
                // Cursor zone changes leave the match key alone.
                screenService.RemoveCursorZone(index);
                _browser.Reload();
            });
        }
        public void AddCursorZone(int row, int column, int length)
        {
            RunOnMainThread(() =>
            {
                ScreenService.Service.AddCursorZone(row, column, length);
                _browser.Reload();
            });
        }
        public void CreateElement(int row, int column, int length)
        {
            RunOnMainThread(() =>
            {
                // No reload here; the new component becomes the screen's selection.
                var component = ScreenService.Service.CreateDataValue(row, column, length);
                ConvertedScreen.Screen.SelectedComponent = component;
            });
        }
        public string GetString(string messageId)
        {
            // Runs synchronously; an unknown message id returns null.
            switch (messageId)
            {
                case "must-delete-cursor-zone-last":
                    return Resources.TemplateEdit_DeleteCursorZoneLast;
                case "add-key-text":
                    return Resources.TemplateEdit_AddKeyText;
                case "add-cursor-zone":
                    return Resources.TemplateEdit_AddCursorZone;
                case "new-element":
                    return Resources.TemplateEdit_NewElement;
                case "remove":
                    return Resources.TemplateEdit_Remove;
                default:
                    return null;
            }
        }
    }
}
