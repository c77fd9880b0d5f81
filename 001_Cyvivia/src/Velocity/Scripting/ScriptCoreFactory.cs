/*
 * Implements IScriptCoreFactory by passing the platform context and logger straight to
 * ScriptCore.CreateSessionCore and returning its result.
 */
using ClientLibrary.Scripting.Interfaces;
using ClientLibrary.Scripting;

using IOCRegistry.Client.Interfaces;

namespace Velocity.Scripting
{
    public class ScriptCoreFactory : IScriptCoreFactory
    {
        public IScriptCore CreateScriptCore(IPlatformContext platformContext, IScriptLogger logger)
        {
            return ScriptCore.CreateSessionCore(platformContext, logger);
        }
    }
}
