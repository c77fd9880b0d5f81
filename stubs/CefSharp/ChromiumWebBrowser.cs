// Stand-in for CefSharp (the embedded Chromium browser), which no registry serves: the WPF browser
// control, which here shows its address as text and loads nothing.
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace CefSharp
{
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame)
        {
            Frame = frame;
        }

        public IFrame Frame { get; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
    }

    public class JavascriptBindingSettings
    {
        /// <summary>
        /// When true, page script finds the registered objects without binding them first.
        /// </summary>
        public bool LegacyBindingEnabled { get; set; }
    }

    /// <summary>
    /// The options an object is registered with; the app passes none.
    /// </summary>
    public class BindingOptions
    {
    }

    /// <summary>
    /// The .NET objects that page script may call, by the name the script uses.
    /// </summary>
    public class JavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>
        /// Throws ArgumentException when the name is already registered.
        /// </summary>
        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            _objects.Add(name, objectToBind);
        }
    }
}

namespace CefSharp.Wpf
{
    /// <summary>
    /// No Chromium runs behind this control: it never loads a page, so it raises neither LoadError
    /// nor FrameLoadEnd and IsBrowserInitialized stays false.
    /// </summary>
    public class ChromiumWebBrowser : ContentControl
    {
        private string _address;

#pragma warning disable CS0067 // nothing loads, so these are never raised
        public event EventHandler<LoadErrorEventArgs> LoadError;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
#pragma warning restore CS0067

        /// <summary>
        /// The URL of the page; it is shown as the control's content.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                Content = value;
            }
        }

        public string Title { get; set; }

        public bool IsBrowserInitialized => false;

        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        /// <summary>
        /// Does nothing: there is no page to run the script in.
        /// </summary>
        public void ExecuteScriptAsync(string script)
        {
        }

        public void Reload()
        {
        }

        public void ShowDevTools()
        {
        }
    }
}
