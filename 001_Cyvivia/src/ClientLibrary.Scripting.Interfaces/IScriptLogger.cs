using System;

namespace ClientLibrary.Scripting.Interfaces
{
    /// <summary>
    /// Where the script engine logs, each line under a tag.
    /// </summary>
    public interface IScriptLogger
    {
        void Verbose(string tag, string message);
        void Debug(string tag, string message);
        void Info(string tag, string message);
        void Warn(string tag, string message, Exception e = null);
        void Error(string tag, string message, Exception e = null);
    }
}
