using System;

namespace ClientLibrary.Scripting.Exceptions
{
    /// <summary>
    /// A script error passed on to the caller. It is a Jurassic JavaScriptException, so a catch of
    /// that type sees it too.
    /// </summary>
    public class JavaScriptException : Jurassic.JavaScriptException
    {
        public JavaScriptException(string message, Exception innerException)
            : base(Jurassic.Library.ErrorType.Error, message, innerException)
        {
        }
    }
}
