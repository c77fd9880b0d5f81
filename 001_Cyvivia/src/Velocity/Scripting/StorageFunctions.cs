/*
 * Provides a script global named Storage with getItem, setItem, removeItem and keys, generated
 * from the [JSFunction] methods by PopulateFunctions in the constructor.
 */
using ClientLibrary.Scripting.Interfaces;
using Jurassic;
using Jurassic.Library;

namespace Velocity.Scripting
{
    class StorageFunctions : ObjectInstance, IScriptableObject
    {
        public string Name => "Storage";

        private StorageFunctions(ScriptEngine scriptEngine)
            : base(scriptEngine)
        {
            PopulateFunctions();
        }

        /// <summary>
        /// The constructor is private, so Init is the way to create the object. It registers the
        /// object under its Name on the engine passed in, replacing any global of that name.
        /// </summary>
        public static void Init(ScriptEngine scriptEngine)
        {
            var storageFunctions = new StorageFunctions(scriptEngine);
            scriptEngine.SetGlobalValue(storageFunctions.Name, storageFunctions);
        }
        
        [JSFunction(Name = "getItem")]
        public object GetItem(string key)
        {
            return null;
        }

        [JSFunction(Name = "setItem")]
        public void SetItem(string key, ObjectInstance value)
        {
            
        }

        [JSFunction(Name = "removeItem")]
        public void RemoveItem(string key)
        {
            
        }

        [JSFunction(Name = "keys")]
        public object Keys()
        {
            return null;
        }
    }
}
