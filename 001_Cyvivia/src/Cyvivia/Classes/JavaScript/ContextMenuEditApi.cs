/*
 * Lets C# drive the context-menu list shown in the page, and lets the page report which item was
 * picked. Each editing method builds a call to a page function as a script string and hands it to
 * the ModernScreen through ExecuteScriptAsync, which does not wait for a result. String arguments
 * pass through EncodeJsString, and booleans are lowered to true or false so they read as script
 * literals. A pick arrives in selectContextMenu and is raised on the static
 * SelectContextMenuItemEvent.
 */
using log4net;
using System;
using System.Windows;
using System.Windows.Threading;
using CefSharp;
using Dorvoza.ComponentModel;
using Cyvivia.Classes.Controls;

namespace Cyvivia.Classes.JavaScript
{
    public class ContextMenuEditApi
    {
        public const string Name = "contextEdit";
        private ModernScreen _browser;
        /// <summary>
        /// Static, so one handler list is shared by every instance; handlers receive the raising
        /// instance and the index exactly as the page sent it, still a string.
        /// </summary>
        public static Action<object,string> SelectContextMenuItemEvent;

        public ContextMenuEditApi(ModernScreen browser)
        {
            _browser = browser;
        }

        public void selectContextMenu(string index)
        {
            // Invoke blocks the calling thread until the project view's dispatcher has raised the
            // event.
            MainWindow.ProjectView.Dispatcher.Invoke(() =>
            {
                OnSelectContextMenuItemEvent(index);
            });
        }

        public void AddHeadingToContextMenuList(string message)
        {
            _browser.ExecuteScriptAsync("AddHeadingToContextMenuList(" +
                Dorvoza.TE.Util.JavaScriptUtil.EncodeJsString(message ?? "", true, true) + ")");
        }

        private void OnSelectContextMenuItemEvent(string index)
        {
            if(SelectContextMenuItemEvent != null)
            {
                SelectContextMenuItemEvent(this, index);
            }
        }

        public void CreateContextMenuItem(string name, string keyForDisplay, bool isHide)
        {
            // For example, name "Save", key "F2" and isHide true become AddContextMenuItem(encoded
            // Save, encoded F2, true); a null name or key is sent as an encoded empty string.
            _browser.ExecuteScriptAsync("AddContextMenuItem(" + Dorvoza.TE.Util.JavaScriptUtil.EncodeJsString(name??"", true, true) + ", " +
                Dorvoza.TE.Util.JavaScriptUtil.EncodeJsString(keyForDisplay ??"", true, true) +
                ", " + isHide.ToString().ToLower() + ")");
        }

        public void EditContextMenuItem(int idx, string name, string keyForDisplay, bool isHide)
        {
            _browser.ExecuteScriptAsync("EditContextMenuItem(" + idx.ToString()  + ", " +
                Dorvoza.TE.Util.JavaScriptUtil.EncodeJsString(name ?? "", true, true) + ", " +
                Dorvoza.TE.Util.JavaScriptUtil.EncodeJsString(keyForDisplay ?? "", true, true) +
                 ", " + isHide.ToString().ToLower() + ")");
        }

        public void RemoveContextMenuItem(int idx)
        {
            _browser.ExecuteScriptAsync("RemoveContextMenuItem(" + idx.ToString() + ")");
        }

        public void RemoveAllItems()
        {
            _browser.ExecuteScriptAsync("RemoveAllItems()");
        }

        public void ShowContextMenu()
        {
            _browser.ExecuteScriptAsync("ShowContextMenu()");
        }

        public void HideContextMenu()
        {
            _browser.ExecuteScriptAsync("HideContextMenu()");
        }

        public void ScrollToContextMenuItem(int itemIndex)
        {
            _browser.ExecuteScriptAsync("ScrollToContextMenuItem(" + itemIndex.ToString() + ")");
        }

        public void ChangeContextMenuItemBorder(int itemIndex)
        {
            _browser.ExecuteScriptAsync("ChangeContextMenuItemBorder(" + itemIndex.ToString() + ")");
        }

        public string GetEditLabel()
        {
            return AppResources.Properties.Resources.ContextMenu_EditSelectedItem;
        }
    }
}
