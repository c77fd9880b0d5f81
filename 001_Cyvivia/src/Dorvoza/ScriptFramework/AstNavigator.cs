using Microsoft.Ajax.Utilities;

namespace Dorvoza.ScriptFramework
{
    /// <summary>
    /// Callback run on each matched call; it may change the node in place.
    /// </summary>
    internal delegate void FunctionFixup(CallNode node);
}
