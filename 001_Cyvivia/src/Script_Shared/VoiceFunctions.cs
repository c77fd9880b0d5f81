/*
 * Publishes a Voice global whose methods scripts call for speech output, grammar loading and voice
 * settings. Init binds a new instance to the core's engine under that name.
 */
using Jurassic;
using Jurassic.Library;
using log4net;
using Dorvoza.Script;
using Dorvoza.TE;
using Dorvoza.TE.Util;

namespace Script_Shared
{
	public class VoiceFunctions : ObjectInstance
	{
		public const string ReadText = "com.dorvoza.velocity.ReadText";

		/// <summary>
		/// Used for unit testing only.
		/// </summary>
		public bool TestCase;

		/// <summary>
		/// Protected, so outside code reaches it only through Init or a subclass.
		/// </summary>
		protected VoiceFunctions(ScriptEngine engine) : base(engine)
		{
			PopulateFunctions();            
		}
        
		public static void Init(ScriptCore scriptCore)
		{
			var voiceFunctions = new VoiceFunctions(scriptCore.ScriptEngine);
			scriptCore.ScriptEngine.SetGlobalValue("Voice", voiceFunctions);
		}
        
		[JSFunction(Name = "getGlobalDictionary")]
		public object GetGlobalDictionary()
		{
			return null;
		}

		[JSFunction(Name = "getDefaultProperties")]
		public object GetDefaultProperties()
		{
            return null;
		}
        
		[JSFunction(Name = "speak")]
		public void Speak(string phrase)
		{                 
		}

		[JSFunction(Name = "clearGrammars")]
		public void ClearGrammars()
		{
            
		}

		/// <summary>
		/// params lets scripts pass grammar names as separate arguments, such as loadGrammars("a",
		/// "b"); unloadGrammars takes them the same way.
		/// </summary>
		[JSFunction(Name = "loadGrammars")]
		public void LoadGrammars(params string[] grammarList)
		{
	        
		}

		[JSFunction(Name = "unloadGrammars")]
		public void UnloadGrammars(params string[] grammarList)
		{
        
		}

		[JSFunction(Name = "setProperties")]
		public void SetProperties(ObjectInstance settings)
		{
		}

		[JSFunction(Name = "setVolume")]
		public void SetVolume(int value)
		{
	        
		}

		/// <summary>
		/// The first argument names the grammar, and any further arguments arrive as its tokens.
		/// </summary>
		[JSFunction(Name = "createGrammar")]
		public void CreateGrammar(string grammarName, params string[] tokens)
		{
	        
		}
	}
}
