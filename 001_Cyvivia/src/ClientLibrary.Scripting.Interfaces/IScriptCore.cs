/*
 * Defines what a script host offers: engine access, logging and a synchronization context,
 * creation of scriptable objects and operators, running script code, and an event and scope
 * registry. Events are keyed by ScriptEvent and scopes by ScriptScope. Handlers arrive either as
 * JavaScript source text or as a function reference passed as object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace ClientLibrary.Scripting.Interfaces
{
    /// <summary>
    /// A script engine with its event framework: scripts run in it, and events, scopes and
    /// handlers go through the framework.
    /// </summary>
    public interface IScriptCore
    {
        /// <summary>
        /// The caller chooses the engine's concrete type through T.
        /// </summary>
        T GetScriptEngine<T>();
        IScriptLogger Logger { get; }
        SynchronizationContext SyncContext { get; }
        event EventHandler CleanupEvent;

        void RegisterScriptableObject(IScriptableObject obj);
        IScriptableObject CreateScriptableObject(ScriptableObjectTypes objectType, ICreationParameters creationParameters, Action<string> action = null);
        void CreateAndRegisterScriptableObject(ScriptableObjectTypes objectType, ICreationParameters creationParameters, Action<string> action = null);
        IScriptOperator CreateScriptOperator(ScriptOperatorTypes operatorType, ScriptScope scope, string content, object data = null);

        void ExecuteFromStream(Stream stream);
        void Execute(string code);
        void ExecuteWithExceptions(string code);
        string Evaluate(string code);

        /// <summary>
        /// One overload passes string key/value pairs and the other any object, as with
        /// TerminalReady's values and the ParseScreen object.
        /// </summary>
        bool TriggerEvent(ScriptEvent scriptEvent, Dictionary<string, string> eventValues);
        bool TriggerEvent(ScriptEvent scriptEvent, object eventObject);
        bool HasEvent(ScriptEvent scriptEvent);
        void OnEvent(ScriptScope scriptScope, string eventId, string javaScript);
        /// <summary>
        /// funcRef is untyped; addFirst defaults to false.
        /// </summary>
        void OnEvent(ScriptScope scriptScope, string eventId, object funcRef, bool addFirst = false);

        bool EnterScope(ScriptScope scriptScope);
        bool ExitScope(ScriptScope scriptScope);
        /// <summary>
        /// Function arguments are a params array, so callers can list them inline.
        /// </summary>
        void RegisterScope(ScriptScope scriptScope, object funcRef, object objectInstance, params object[] functionArguments);
        void CleanRegistry(ScriptScope scriptScope);

        int GetKeyCode(string keyName);
        object GetFramework();
        object GetFunction(string functionName);
        object GetObject(string identifier);
    }
}
