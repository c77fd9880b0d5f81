/*
 * Gives scripts a Storage global with getItem, setItem, removeItem and keys. Init installs it
 * directly on a ScriptEngine rather than on a ScriptCore.
 */
using Jurassic;
using Jurassic.Library;


namespace Script_Shared
{
	public class StorageFunctions : ObjectInstance
	{
		private const string EngineReferenceName = "Storage";

		/// <summary>
		/// Private, so Init is the only way to create the object, and it always publishes it under
		/// EngineReferenceName.
		/// </summary>
		private StorageFunctions(ScriptEngine scriptEngine) : base(scriptEngine)
		{
			PopulateFunctions();
		}

		public static void Init(ScriptEngine scriptEngine)
		{
			var storageFunctions = new StorageFunctions(scriptEngine);
			scriptEngine.SetGlobalValue(EngineReferenceName, storageFunctions);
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
