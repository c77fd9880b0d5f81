/*
 * Turns an operator's Content into a script handler and registers it with the event framework.
 * Each Execute builds the source of a function expression with an event parameter and evaluates it
 * on the core's engine to get a FunctionInstance. That function goes to IScriptCore.OnEvent with
 * the operator's Scope and a fixed event name: Scan, AfterScan, OnStartup, OnLoaded, OnKey<code>
 * or Key. Where an ActionParser is used, a parsed action supplies the function body; otherwise
 * Content is encoded as a string argument to a View call. Construction only stores Scope and
 * Content.
 */
using System;
using ClientLibrary.Scripting;
using ClientLibrary.Scripting.Interfaces;
using IOCRegistry.Client.Interfaces;
using Jurassic;
using Jurassic.Library;
using Dorvoza.TE.Util;
using log4net;
using Script_Shared;

namespace Velocity.Scripting
{
    /// <summary>
    /// Base for all operators: holds the scope and the raw Content. Its Execute does nothing, so
    /// each concrete operator overrides it to do the registration.
    /// </summary>
    internal abstract class AbstractScriptOperator : IScriptOperator
    {
        /// <summary>
        /// One static logger shared by every operator class.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger("velocity.scripting.ScriptOperator");
        
        public string Content { get; private set; }
        public ScriptScope Scope { get; private set; }

        protected AbstractScriptOperator(ScriptScope scope, string content)
        {
            Scope = scope;
            Content = content;
        }

        public virtual void Execute(IScriptCore scriptCore)
        {
        }

        /// <summary>
        /// Case-insensitive prefix test, so "javascript:" and "JAVASCRIPT:" also match; s must not
        /// be null.
        /// </summary>
        protected bool IsJavaScript(string s)
        {
            return s.StartsWith("Javascript:", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Registers under "Scan". Content is tried as an action script first. Failing that, a
    /// "Javascript:" prefix routes it to View.executeOnScan with the event, and anything else goes
    /// to View.navigate.
    /// </summary>
    internal class ScannerNavigateOperator : AbstractScriptOperator
    {
        public ScannerNavigateOperator(ScriptScope scope, string content)
            : base(scope, content)
        {
        }

        public override void Execute(IScriptCore scriptCore)
        {
            string content = null;
            IPlatformContext context = null;

            if (content != null)
            {
                content = string.Format("(function (event){{ {0} }})", content);
            }
            else
            {
                // A non-null parse result means Content is in action syntax, and the built action
                // becomes the whole function body.
                ActionParser parser = new ActionParser(context);
                IActionScript action = parser.Parse(Content);

                if (action != null)
                {
                    content = string.Format("(function (event){{ {0} }})", action.Build());
                }
                else
                {
                    if (IsJavaScript(Content))
                    {
                        // The full Content, prefix included, is encoded and passed as the second
                        // argument; the prefix is not stripped here.
                        content = string.Format("(function (event){{ View.executeOnScan(event, {0}); }})",
                            JavaScriptUtil.EncodeJsString(Content, true, false));
                    }
                    else
                    {
                        content = string.Format("(function (event){{ View.navigate({0}); }})",
                            JavaScriptUtil.EncodeJsString(Content, true, false));
                    }
                }
            }
            
            try
            {
                log.Debug("Evaluating script: " + content);
                // Evaluating the parenthesised expression yields the function object without
                // calling it. Only JavaScriptException is caught here, so other failures propagate
                // to the caller.
                FunctionInstance jsFunction = scriptCore.GetScriptEngine<ScriptEngine>().Evaluate(content) as FunctionInstance;
                scriptCore.OnEvent(Scope, "Scan", jsFunction);
            }
            catch (JavaScriptException ex)
            {
                log.Error("Scripting Error", ex);
            }
        }
    }

    /// <summary>
    /// Built the same way as ScannerNavigateOperator, but registered under "AfterScan" instead of
    /// "Scan".
    /// </summary>
    internal class ScannerProcessedOperator : AbstractScriptOperator
    {
        public ScannerProcessedOperator(ScriptScope scope, string content)
            : base(scope, content)
        {
        }

        public override void Execute(IScriptCore scriptCore)
        {
            string content = null;
            IPlatformContext context = null;

            if (content != null)
            {
                content = string.Format("(function (event){{ {0} }})", content);
            }
            else
            {
                ActionParser parser = new ActionParser(context);
                IActionScript action = parser.Parse(Content);

                if (action != null)
                {
                    content = string.Format("(function (event){{ {0} }})", action.Build());
                }
                else
                {
                    // Content with the "Javascript:" prefix still goes to View.executeOnScan, the
                    // same call the Scan handler uses.
                    if (IsJavaScript(Content))
                    {
                        content = string.Format("(function (event){{ View.executeOnScan(event, {0}); }})",
                            JavaScriptUtil.EncodeJsString(Content, true, false));
                    }
                    else
                    {
                        content = string.Format("(function (event){{ View.navigate({0}); }})",
                            JavaScriptUtil.EncodeJsString(Content, true, false));
                    }
                }
            }

            try
            {
                log.Debug("Evaluating script: " + content);
                FunctionInstance jsFunction = scriptCore.GetScriptEngine<ScriptEngine>().Evaluate(content) as FunctionInstance;
                scriptCore.OnEvent(Scope, "AfterScan", jsFunction);
            }
            catch (JavaScriptException ex)
            {
                log.Error("Scripting Error", ex);
            }
        }
    }

    /// <summary>
    /// Registers under "OnStartup". There is no "Javascript:" branch: Content that does not parse
    /// as an action is always passed to View.navigate.
    /// </summary>
    internal class OnStartupOperator : AbstractScriptOperator
    {
        public OnStartupOperator(ScriptScope scope, string content)
            : base(scope, content)
        {
        }

        public override void Execute(IScriptCore scriptCore)
        {

            string content = null;
            IPlatformContext context = null;

            if (content != null)
            {
                content = string.Format("(function (event){{ {0} }})", content);
            }
            else
            {
                ActionParser parser = new ActionParser(context);
                IActionScript action = parser.Parse(Content);

                if (action != null)
                {
                    content = string.Format("(function (event){{ {0} }})", action.Build());
                }
                else
                {
                    content = string.Format("(function (event){{ View.navigate({0}); }})",
                        JavaScriptUtil.EncodeJsString(Content, true, false));
                }
            }

            try
            {
                log.Debug("Evaluating script: " + content);
                FunctionInstance jsFunction = scriptCore.GetScriptEngine<ScriptEngine>().Evaluate<FunctionInstance>(content);
                scriptCore.OnEvent(Scope, "OnStartup", jsFunction);
            }
            catch (JavaScriptException ex)
            {
                log.Error("Scripting Error", ex);
            }
        }
    }

    /// <summary>
    /// Same construction as OnStartupOperator, registered under "OnLoaded".
    /// </summary>
    internal class OnLoadedOperator : AbstractScriptOperator
    {
        public OnLoadedOperator(ScriptScope scope, string content)
            : base(scope, content)
        {

        }

        public override void Execute(IScriptCore scriptCore)
        {
            string content = null;
            IPlatformContext context = null;

            if (content != null)
            {
                content = string.Format("(function (event){{ {0} }})", content);
            }
            else
            {
                ActionParser parser = new ActionParser(context);
                IActionScript action = parser.Parse(Content);

                if (action != null)
                {
                    content = string.Format("(function (event){{ {0} }})", action.Build());
                }
                else
                {
                    content = string.Format("(function (event){{ View.navigate({0}); }})",
                        JavaScriptUtil.EncodeJsString(Content, true, false));
                }
            }

            try
            {
                log.Debug("Evaluating script: " + content);
                FunctionInstance jsFunction = scriptCore.GetScriptEngine<ScriptEngine>().Evaluate<FunctionInstance>(content);
                scriptCore.OnEvent(Scope, "OnLoaded", jsFunction);
            }
            catch (JavaScriptException ex)
            {
                log.Error("Scripting Error", ex);
            }
        }
    }

    /// <summary>
    /// Registers one handler per key: the event name embeds the key code, so keycode "13" gives
    /// "OnKey&lt;13&gt;".
    /// </summary>
    internal class OnKeyOperator : AbstractScriptOperator
    {
        private string _keycode;

        public OnKeyOperator(ScriptScope scope, string content, string keycode)
            : base(scope, content)
        {
            // Stored as given; a null key code produces the event name "OnKey<>".
            _keycode = keycode;
        }

        public override void Execute(IScriptCore scriptCore)
        {
            string content = null;

            IPlatformContext context = null;

            if (content != null)
            {
                content = string.Format("(function (event){{ {0} }})", content);
            }
            else
            {
                ActionParser parser = new ActionParser(context);
                IActionScript action = parser.Parse(Content);

                if (action != null)
                {
                    content = string.Format("(function (event){{ {0} }})", action.Build());
                }
                else
                {
                    if (IsJavaScript(Content))
                    {
                        content = string.Format("(function (event) {{ View.navigate({0}); }})",
                            JavaScriptUtil.EncodeJsString(Content, true, false));
                    }
                    else
                    {
                        content = string.Format("(function (event){{ View.navigate({0}); }})",
                            JavaScriptUtil.EncodeJsString(Content, true, false));
                    }
                }
            }

            try
            {
                log.Debug("Evaluating script: " + content);
                FunctionInstance jsFunction = scriptCore.GetScriptEngine<ScriptEngine>().Evaluate<FunctionInstance>(content);
                scriptCore.OnEvent(Scope, "OnKey<" + _keycode + ">", jsFunction);
            }
            catch (JavaScriptException ex)
            {
                log.Error("Scripting Error", ex);
            }
        }
    }

    /// <summary>
    /// Registers one handler under "Key" for all keys and does not use the ActionParser. Content
    /// with the "Javascript:" prefix goes to View.executeOnAllKeys with the event, and any other
    /// Content goes to View.navigate.
    /// </summary>
    internal class OnAllKeysOperator : AbstractScriptOperator
    {
        public OnAllKeysOperator(ScriptScope scope, string content)
            : base(scope, content)
        {
        }

        public override void Execute(IScriptCore scriptCore)
        {
            string content = null;

            if (content != null)
            {
                content = string.Format("(function (event){{ {0} }})", content);
            }
            else
            {
                if (IsJavaScript(Content))
                {
                    // As with the scan operators, the prefixed Content is passed whole, as an
                    // encoded string argument.
                    content = string.Format("(function (event) {{ View.executeOnAllKeys(event, {0}); }})",
                        JavaScriptUtil.EncodeJsString(Content , true, false));
                }
                else
                {
                    content = string.Format("(function (event){{ View.navigate({0}); }})",
                        JavaScriptUtil.EncodeJsString(Content, true, false));
                }
            }

            try
            {
                log.Debug("Evaluating script: " + content);
                FunctionInstance jsFunction = scriptCore.GetScriptEngine<ScriptEngine>().Evaluate<FunctionInstance>(content);
                scriptCore.OnEvent(Scope, "Key",  jsFunction);
            }
            catch (JavaScriptException ex)
            {
                log.Error("Scripting Error", ex);
            }
        }
    }
}
