/*
 * A script entry that names a function and holds an untyped argument object.
 */
namespace Dorvoza.ComponentModel
{
    public class FunctionRef : IScriptComponent
    {
        public string FunctionName { get; set; }
        public object Args { get; set; }
    }
}
