using System;

namespace Script_Shared
{
    /// <summary>
    /// The device side of the Action script object: it starts activities and services.
    /// </summary>
    public interface IScriptLaunchAction
    {
        void LaunchAction(JavascriptIntent intent, Action<JavascriptIntent> onResult);
        void StartService(JavascriptIntent intent);
        void SendBroadcast(JavascriptIntent intent);
    }
}
