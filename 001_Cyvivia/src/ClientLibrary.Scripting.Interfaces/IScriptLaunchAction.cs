using System;
using Velocity.Scripting;

namespace ClientLibrary.Scripting.Interfaces
{
    /// <summary>
    /// The device side of the Action script object: it starts activities, services and programs.
    /// </summary>
    public interface IScriptLaunchAction
    {
        void LaunchAction(JavascriptIntent intent, Action<JavascriptIntent> onResult);
        void StartService(JavascriptIntent intent);
        void SendBroadcast(JavascriptIntent intent);
        void Run(string executable, string arguments, Action<int> onExit);
    }
}
