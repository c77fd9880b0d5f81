/*
 * Hosts one Jurassic script engine and connects host code to a script-side event framework object
 * named WLEvent. CreateCore builds the engine, installs host globals, runs the framework script
 * from a stream and then captures WLEvent. Afterwards every event, scope and handler method
 * forwards to a member function of that object; script exceptions become logged errors, and
 * methods that return a result return false. setTimeout and its companions are backed by
 * System.Threading.Timer instances kept in a locked dictionary. Their callbacks are posted to the
 * SynchronizationContext captured at creation, and Dispose stops all timers before raising
 * CleanupEvent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ClientLibrary.Scripting;
using ClientLibrary.Scripting.Interfaces;
using IOCRegistry.Client.Interfaces;
using Jurassic;
using Jurassic.Library;
using Dorvoza.ComponentBuilder;
using Dorvoza.ComponentModel;

namespace Velocity.Scripting
{
    /// <summary>
    /// The constructor is internal, and CreateCore is the path that also sets _wlEvent, which the
    /// framework-facing methods require.
    /// </summary>
    public class ScriptCore : IScriptCore, IDisposable
    {
        /// <summary>
        /// The framework's WLEvent object, captured once by CreateCore; every method that talks to
        /// the framework throws InvalidOperationException while it is null.
        /// </summary>
        private ObjectInstance _wlEvent;
        /// <summary>
        /// The single engine shared by globals, timers, Execute, Evaluate and the framework calls.
        /// </summary>
        private ScriptEngine _scriptEngine;

        /// <summary>
        /// Captured from SynchronizationContext.Current in CreateCore; timer callbacks post through
        /// it so script code runs on that context rather than on a thread-pool thread.
        /// </summary>
        public SynchronizationContext SyncContext { get; }
        /// <summary>
        /// Raised from Dispose after all timers have been stopped.
        /// </summary>
        public event EventHandler CleanupEvent;

        /// <summary>
        /// Casting through object lets any T compile; T must be ScriptEngine or a type it converts
        /// to by reference, otherwise the cast throws InvalidCastException.
        /// </summary>
        public T GetScriptEngine<T>()
        {
            return (T)(object)_scriptEngine;
        }
        
        /// <summary>
        /// A null object is ignored; otherwise it becomes a script global under its Name, replacing
        /// any global already using that name.
        /// </summary>
        public void RegisterScriptableObject(IScriptableObject obj)
        {
            if (obj != null)
            {
                _scriptEngine.SetGlobalValue(obj.Name, obj);
            }
        }

        public IScriptableObject CreateScriptableObject(ScriptableObjectTypes objectType, ICreationParameters creationParameters, Action<string> action = null)
        {
            throw new NotImplementedException("Do not call this from the console");
        }

        public void CreateAndRegisterScriptableObject(ScriptableObjectTypes objectType, ICreationParameters creationParameters, Action<string> action = null)
        {
            throw new NotImplementedException("Do not call this from the console");
        }

        /// <summary>
        /// Only builds the operator; nothing reaches the framework until the operator's Execute is
        /// called with a core. OnKey casts data to string, so a non-string value throws
        /// InvalidCastException; any enum value not listed throws ArgumentException.
        /// </summary>
        public IScriptOperator CreateScriptOperator(ScriptOperatorTypes operatorType, ScriptScope scope, string content, object data = null)
        {
            switch (operatorType)
            {
                case ScriptOperatorTypes.OnAllKeys:
                    return new OnAllKeysOperator(scope, content);
                case ScriptOperatorTypes.OnKey:
                    return new OnKeyOperator(scope, content, (string)data);
                case ScriptOperatorTypes.OnLoaded:
                    return new OnLoadedOperator(scope, content);
                case ScriptOperatorTypes.OnStartup:
                    return new OnStartupOperator(scope, content);
                case ScriptOperatorTypes.ScanNavigate:
                    return new ScannerNavigateOperator(scope, content);
                case ScriptOperatorTypes.ScanProcessed:
                    return new ScannerProcessedOperator(scope, content);
                default:
                    throw new ArgumentException("Unknown operator type");
            }
        }

        public IScriptLogger Logger { get; private set; }
        public PredictiveConfig PredictiveConfig { get; private set; }

        /// <summary>
        /// Guards _timers, which is touched by script calls, by timer callbacks removing one-shot
        /// timers, and by Dispose.
        /// </summary>
        private readonly object _timerLock = new object();
        private readonly Dictionary<int, System.Threading.Timer> _timers = new Dictionary<int, System.Threading.Timer>();
        /// <summary>
        /// Incremented before use, so the first id handed to a script is 101; Interlocked keeps ids
        /// unique even when timers are created from several threads.
        /// </summary>
        private int _nextTimerId = 100;

        internal ScriptCore(IScriptLogger logger, SynchronizationContext syncContext)
        {
            _scriptEngine = new ScriptEngine();
            PredictiveConfig = new PredictiveConfig();
            Logger = logger;
            SyncContext = syncContext;
            // The timer functions are installed in the constructor so they exist before any
            // framework or user script runs.
            _scriptEngine.SetGlobalFunction("setTimeout", (Func<FunctionInstance, int, int>)SetTimeout);
            _scriptEngine.SetGlobalFunction("setInterval", (Func<FunctionInstance, int, int>)SetInterval);
            _scriptEngine.SetGlobalFunction("clearTimeout", (Action<int>)ClearTimeout);
            _scriptEngine.SetGlobalFunction("clearInterval", (Action<int>)ClearInterval);
        }

        private int SetTimeout(FunctionInstance func, int timeoutMs)
        {
            return InternalCreateTimer(func, timeoutMs, -1);
        }

        /// <summary>
        /// Shared by setTimeout and setInterval: period -1 marks a one-shot timer, and any other
        /// period repeats. Example: setInterval(f, 20) arrives with dueTime 20 and period 20; the
        /// period is raised to 100 with a warning, so f first fires after 20 ms and then every 100
        /// ms.
        /// </summary>
        private int InternalCreateTimer(FunctionInstance func, int dueTime, int period)
        {
            int timerId = Interlocked.Increment(ref _nextTimerId);
            // Any period other than -1 that is below 100, including 0 or a negative value, is
            // clamped to 100.
            if (period != -1 && period < 100)
            {
                Logger?.Warn("Timer", "Cannot trigger timer faster then 100 ms, using 100 ms");
                period = 100;
            }
            // The thread-pool callback does no script work itself; it only posts to SyncContext,
            // where the function and the engine's queued follow-ups run.
            var timer = new System.Threading.Timer(f =>
            {
                SyncContext.Post(x =>
                {
                    Logger?.Debug("Timer", $"firing timer {timerId}");
                    try
                    {
                        // The script function is called with this set to undefined and no
                        // arguments.
                        func.Call(Undefined.Value, Array.Empty<object>());
                        // Runs actions the engine queued during the call until
                        // ExecuteNextEventQueueAction reports that none are left.
                        while (_scriptEngine.ExecuteNextEventQueueAction())
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        // A script error is logged and does not stop a repeating timer.
                        Logger?.Error("Timer", "Exception thrown by script timer", ex);
                    }
                    // Placed after the try/catch, so a one-shot timer is removed even when its
                    // function threw.
                    if (period == -1)
                        InternalKillTimer(timerId);
                }, null);
            }, null, dueTime, period);
            lock (_timerLock)
            {
                // The entry added here is what ClearTimeout, ClearInterval and Dispose later look
                // up by id.
                _timers.Add(timerId, timer);
            }
            return timerId;
        }

        /// <summary>
        /// Unknown or already cleared ids are ignored. Change(Infinite, Infinite) stops further
        /// firings before the timer is removed and disposed. A callback already posted to
        /// SyncContext can still run once.
        /// </summary>
        private void InternalKillTimer(int timerId)
        {
            lock(_timerLock)
            {
                if (_timers.TryGetValue(timerId, out var timer))
                {
                    timer.Change(Timeout.Infinite, Timeout.Infinite);
                    _timers.Remove(timerId);
                    timer.Dispose();
                }
            }
        }

        /// <summary>
        /// Both clear functions go through InternalKillTimer, so either one clears a timer made by
        /// setTimeout or setInterval.
        /// </summary>
        private void ClearTimeout(int timerId)
        {
            InternalKillTimer(timerId);
        }

        private int SetInterval(FunctionInstance func, int intervalMs)
        {
            return InternalCreateTimer(func, intervalMs, intervalMs);
        }

        private void ClearInterval(int timerId)
        {
            InternalKillTimer(timerId);
        }

        /// <summary>
        /// Iterates over a copy of the keys because InternalKillTimer removes entries.
        /// InternalKillTimer takes the same lock again on this thread, which a Monitor-based lock
        /// allows.
        /// </summary>
        private void ClearAllTimers()
        {
            lock (_timerLock)
            {
                foreach (int timerId in _timers.Keys.ToArray())
                {
                    InternalKillTimer(timerId);
                }
            }
        }

        public static IScriptCore CreateSessionCore(IPlatformContext platformContext, IScriptLogger logger)
        {
            /* Don't call this version, the other is called directly */
            throw new NotImplementedException("Do not call from the Console.");
        }

        /// <summary>
        /// Order matters: host functions are registered first, then the framework script runs and
        /// can use them, and only after that is WLEvent read. With a null eventFramework, WLEvent
        /// must already exist as a global, or a null lookup makes the method throw.
        /// </summary>
        public static ScriptCore CreateCore(Stream eventFramework, IScriptLogger logger)
        {
            // SynchronizationContext.Current is read from the calling thread, so timer callbacks
            // are later posted back to whatever context that thread has.
            ScriptCore core = new ScriptCore(logger, SynchronizationContext.Current);

            LogFunctions.Init(core.GetScriptEngine<ScriptEngine>(), logger);
            ModernScreenFunctions.Init(core);

            core.GetScriptEngine<ScriptEngine>().SetGlobalFunction("GetKeyCode", (Func<string, int>)core.GetKeyCode);
            if (eventFramework != null)
            {
                // The framework is read as UTF-8 and run on the engine directly rather than
                // through Execute, so its script errors propagate out of CreateCore instead of
                // being logged.
                string framework = new StreamReader(eventFramework, Encoding.UTF8).ReadToEnd();
                core.GetScriptEngine<ScriptEngine>().Execute(framework);
            }

            core._wlEvent = core.GetScriptEngine<ScriptEngine>().GetGlobalValue<ObjectInstance>("WLEvent");
            if (core._wlEvent == null)
            {
                throw new InvalidOperationException("Cannot find WLEvent object");
            }

            return core;
        }

        /// <summary>
        /// Disposing the reader also closes the stream. Execute logs script errors rather than
        /// throwing them.
        /// </summary>
        public void ExecuteFromStream(Stream stream)
        {
            string scriptContent;
            using (var sr = new StreamReader(stream, Encoding.UTF8))
            {
                scriptContent = sr.ReadToEnd();
            }

            Execute(scriptContent);
        }

        /// <summary>
        /// Copies eventValues into a fresh script object, passes it to WLEvent.trigger, then writes
        /// each of its properties back as a string, so handlers can change or add values. Example:
        /// {"code":"12"} with a handler that sets event.code = "34" and event.extra = "x" ends as
        /// {"code":"34","extra":"x"}.
        /// </summary>
        public bool TriggerEvent(ScriptEvent scriptEvent, Dictionary<string, string> eventValues)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            var sw = new Stopwatch();
            sw.Start();
            ObjectInstance localEventObject = _scriptEngine.Object.Construct();
            // eventValues must be non-null; this loop runs before the try, so a null argument is
            // not caught.
            foreach (var key in eventValues.Keys)
            {
                localEventObject[key] = eventValues[key];
            }
            try
            {
                _wlEvent.CallMemberFunction("trigger", scriptEvent.Name, localEventObject);

                // Write-back happens only after trigger returns, so a throwing handler leaves
                // eventValues unchanged. Properties a handler deleted are not removed from
                // eventValues.
                foreach (var newValue in localEventObject.Properties)
                {
                    eventValues[(string)newValue.Key] = newValue.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[TriggerEvent] Scripting Error", ex);
                return false;
            }
            Logger?.Debug(nameof(TriggerEvent), $"Script for '{scriptEvent.Name}' took {sw.ElapsedMilliseconds}ms");

            return true;
        }

        /// <summary>
        /// eventObject must be an ObjectInstance; any other type fails the cast before the
        /// framework check or the script runs.
        /// </summary>
        public bool TriggerEvent(ScriptEvent scriptEvent, object eventObject)
        {
            return TriggerEvent(scriptEvent, (ObjectInstance)eventObject);
        }

        /// <summary>
        /// Unlike the dictionary overload, handlers act on the caller's own object, so their
        /// changes are visible without any copying.
        /// </summary>
        private bool TriggerEvent(ScriptEvent scriptEvent, ObjectInstance eventObject)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            var sw = new Stopwatch();
            sw.Start();
            try
            {
                _wlEvent.CallMemberFunction("trigger", scriptEvent.Name, eventObject);
            }
            catch (Exception ex)
            {
                Logger?.Error(nameof(TriggerEvent), "Scripting Error", ex);
                return false;
            }
            sw.Stop();
            Logger?.Debug(nameof(TriggerEvent), $"Script for '{scriptEvent}' took {sw.ElapsedMilliseconds}ms");

            return true;
        }
        
        /// <summary>
        /// Resolves the name through GetFunction, so the "Obj.member" form works, and an unknown
        /// name does nothing. Args is spread into separate arguments only when it is a script
        /// array: [1, "a"] calls f(1, "a"). Any other Args value results in a call with no
        /// arguments. Errors are logged, not thrown.
        /// </summary>
        public void CallFunction(FunctionRef funcRef)
        {
            FunctionInstance f = (FunctionInstance)GetFunction(funcRef.FunctionName);
            if (f != null)
            {
                try
                {
                    if (funcRef.Args is ArrayInstance arr)
                    {
                        var argValues = new object[arr.Length];
                        for (int i = 0; i < arr.Length; i++)
                        {
                            argValues[i] = arr[i];
                        }

                        f.Call(Undefined.Value, argValues);
                    }
                    else
                    {
                        f.Call(Undefined.Value, Array.Empty<object>());
                    }
                }
                catch (Exception ex)
                {
                    Logger?.Error(nameof(CallFunction), "Scripting Error", ex);
                }
            }
        }

        /// <summary>
        /// Only JavaScriptException is caught and logged together with the source around the
        /// failing line; other exception types propagate.
        /// </summary>
        public void Execute(string code)
        {
            try
            {
                _scriptEngine.Execute(code);
            }
            catch (JavaScriptException ex)
            {
                Logger?.Error(nameof(ScriptCore), "[Execute] Scripting Error", ex);
                string[] lines = code.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                for (int i = -3; i <= 3; i++)
                {
                    if (ex.LineNumber + i >= 1 && ex.LineNumber + i - 1 < lines.Length)
                    {
                        if (i == 0)
                            Logger?.Error(nameof(ScriptCore), $"  Error on line: {ex.LineNumber + i}> {lines[ex.LineNumber + i - 1]}");
                        else
                            Logger?.Error(nameof(ScriptCore), $"     Error near: {ex.LineNumber + i}: {lines[ex.LineNumber + i - 1]}");
                    }
                }
            }
        }

        /// <summary>
        /// Runs the code the same way as Execute but does not log; the engine's exception is
        /// passed, with a message, to ClientLibrary's JavaScriptException, which is thrown instead.
        /// </summary>
        public void ExecuteWithExceptions(string code)
        {
            try
            {
                _scriptEngine.Execute(code);
            }
            catch (JavaScriptException ex)
            {
                throw new ClientLibrary.Scripting.Exceptions.JavaScriptException("A JavaScript exception was thrown", ex);
            }
        }

        /// <summary>
        /// Returns the string form of the result; nothing is caught, so script errors reach the
        /// caller.
        /// </summary>
        public string Evaluate(string code)
        {
            return _scriptEngine.Evaluate(code).ToString();
        }

        /// <summary>
        /// Converts the result of WLEvent.enterScope with JavaScript truthiness through
        /// TypeConverter.ToBoolean; a script error is logged and reads as false.
        /// </summary>
        public bool EnterScope(ScriptScope scriptScope)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }
            bool res = false;
            try
            {
                res = TypeConverter.ToBoolean(_wlEvent.CallMemberFunction("enterScope", scriptScope.Name));
                return res;
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[EnterScope] Scripting Error", ex);
                return false;
            }
        }

        /// <summary>
        /// Mirrors EnterScope using exitScope, so false covers both a falsy result and a logged
        /// error.
        /// </summary>
        public bool ExitScope(ScriptScope scriptScope)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            bool res = false;
            try
            {
                res = TypeConverter.ToBoolean(_wlEvent.CallMemberFunction("exitScope", scriptScope.Name));
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[ExitScope] Scripting Error", ex);
                return false;
            }
            return res;
        }

        public int GetKeyCode(string keyName)
        {
            return 0; 
        }

        /// <summary>
        /// Casts the untyped arguments; wrong types throw InvalidCastException before the framework
        /// is called.
        /// </summary>
        public void RegisterScope(ScriptScope scriptScope, object funcRef, object objectInstance, params object[] functionArguments)
        {
            RegisterScope(scriptScope, (FunctionInstance)funcRef, (ObjectInstance)objectInstance, functionArguments);
        }

        /// <summary>
        /// The extra arguments are packed into one script array and passed, together with the
        /// function and its this object, to WLEvent.registerScope under the scope's name. Errors
        /// are only logged.
        /// </summary>
        public void RegisterScope(ScriptScope scriptScope, FunctionInstance funcRef, ObjectInstance objectInstance, params object[] functionArguments)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            try
            {
                ArrayInstance argCollection = _scriptEngine.Array.Construct(functionArguments);
                _wlEvent.CallMemberFunction("registerScope", scriptScope.Name, funcRef, objectInstance, argCollection);
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[RegisterScope] Scripting Error", ex);
            }
        }

        /// <summary>
        /// Calls WLEvent.cleanRegistry with the scope name; errors are logged, not thrown.
        /// </summary>
        public void CleanRegistry(ScriptScope scriptScope)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }

            try
            {
                _wlEvent.CallMemberFunction("cleanRegistry", scriptScope.Name);
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[CleanRegistry] Scripting Error", ex);
            }
        }

        /// <summary>
        /// The string becomes the body of a new script function with no declared parameters, as new
        /// Function(body) would build it. The function is registered with addFirst set to false.
        /// </summary>
        public void OnEvent(ScriptScope scriptScope, string eventId, string javaScript)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }
            try
            {
                FunctionInstance jsFunction = _scriptEngine.Function.Construct(javaScript);
                _wlEvent.CallMemberFunction("on", eventId, jsFunction, scriptScope.Name, false);
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[RegisterScope] Scripting Error", ex);
            }
        }
        
        /// <summary>
        /// funcRef must be a FunctionInstance; the cast happens before the framework check.
        /// </summary>
        public void OnEvent(ScriptScope scriptScope, string eventId, object funcRef, bool addFirst = false)
        {
            OnEvent(scriptScope, eventId, (FunctionInstance)funcRef, addFirst);
        }

        /// <summary>
        /// Forwards to WLEvent.on with the event id, the function, the scope name and addFirst;
        /// errors are only logged.
        /// </summary>
        private void OnEvent(ScriptScope scriptScope, string eventId, FunctionInstance funcRef, bool addFirst = false)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }
            try
            {
                _wlEvent.CallMemberFunction("on", eventId, funcRef, scriptScope.Name, addFirst);
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[OnEvent] Scripting Error", ex);
            }
        }

        /// <summary>
        /// Returns the WLEvent object itself, so a caller's changes affect the framework this core
        /// uses.
        /// </summary>
        public object GetFramework()
        {
            return _wlEvent;
        }

        /// <summary>
        /// Looks up a global first. Failing that, it splits the name at the first dot only, so
        /// "A.b.c" reads a property literally named "b.c" on global A rather than walking two
        /// levels. A missing global, a non-object, an absent member or a member that is not a
        /// function all return null.
        /// </summary>
        public object GetFunction(string functionName)
        {
            if (functionName == null)
            {
                return null;
            }

            if (!(_scriptEngine.GetGlobalValue(functionName) is FunctionInstance fInst))
            {
                fInst = null;
                int idx = functionName.IndexOf(".");
                if (idx == -1)
                {
                    return null;
                }

                string objName = functionName.Substring(0, idx);
                if (!(_scriptEngine.GetGlobalValue(objName) is ObjectInstance objInst))
                {
                    return null;
                }

                string memberName = functionName.Substring(idx + 1);
                if (objInst.HasProperty(memberName))
                {
                    fInst = objInst.GetPropertyValue(memberName) as FunctionInstance;
                }
            }
            return fInst;
        }

        public object GetObject(string identifier)
        {
            if (identifier == null)
                return null;
            // For a dotted name that is not itself a global, "A.b" looks up the property "b" on
            // the global A.
            if (!(_scriptEngine.GetGlobalValue(identifier) is ObjectInstance objInst))
            {
                int idx = identifier.IndexOf(".");
                if (idx == -1)
                {
                    return null;
                }
                string objName = identifier.Substring(0, idx);
                // Only the first dot splits the name, as in GetFunction. A missing global, or a
                // property that is not an object, returns null through the ?. and as chain.
                objInst = (_scriptEngine.GetGlobalValue(objName) as ObjectInstance)?.GetPropertyValue(identifier.Substring(idx + 1)) as ObjectInstance;
            }
            return objInst;
        }

        /// <summary>
        /// Returns the truthiness of WLEvent.hasEvent for the event name; a script error is logged
        /// and reported as false.
        /// </summary>
        public bool HasEvent(ScriptEvent scriptEvent)
        {
            if (_wlEvent == null)
            {
                throw new InvalidOperationException("Need WLEvent object");
            }
            bool res;
            try
            {
                res = TypeConverter.ToBoolean(_wlEvent.CallMemberFunction("hasEvent", scriptEvent.Name));
            }
            catch (Exception ex)
            {
                Logger?.Error("Session", "[HasEvent] Scripting Error", ex);
                return false;
            }
            return res;
        }
        
        /// <summary>
        /// Timers are stopped before CleanupEvent is raised, so subscribers run with no timer still
        /// scheduled; Dispose(false) does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearAllTimers();
                CleanupEvent?.Invoke(this, new EventArgs());
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
