using System;
using System.IO;
using SpeechEngine;

namespace Dorvoza.Voice
{
    /// <summary>
    /// Compiles the grammar files of one folder into the speech engine's compiled form (".fcf")
    /// with the engine's model files. Set <see cref="AcousticModelFilepath"/>, and
    /// <see cref="CLC_Filepath"/> when <see cref="UseCLC"/> is on, before the first
    /// <see cref="Execute"/>.
    /// </summary>
    public class GrammarCompiler
    {
        private readonly string _directory;

        public GrammarCompiler(string directory)
        {
            _directory = directory;
        }

        /// <summary>
        /// The folder "Speakeasy/Models" under the app's base directory, where the engine's
        /// installation puts its acoustic models, common linguistic components and dictionaries.
        /// </summary>
        public static string ModelsDirectory { get; } =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Speakeasy", "Models");

        /// <summary>
        /// Whether the grammars are compiled with the common linguistic components of
        /// <see cref="CLC_Filepath"/>; off by default.
        /// </summary>
        public CompilerOption<bool> UseCLC { get; } = new CompilerOption<bool>();

        public CompilerOption<string> AcousticModelFilepath { get; } = new CompilerOption<string>();

        /// <summary>
        /// The common linguistic components file; only read when <see cref="UseCLC"/> is on.
        /// </summary>
        public CompilerOption<string> CLC_Filepath { get; } = new CompilerOption<string>();

        /// <summary>
        /// Compiles the file's source into its output, both in the compiler's folder.
        /// </summary>
        /// <param name="writeLog">
        /// Also have the engine write its report to a ".log" file beside the output. The deployment
        /// passes false, since it packs every file left in the folder.
        /// </param>
        /// <exception cref="InvalidOperationException">A model path that is needed is not set.</exception>
        /// <exception cref="FileNotFoundException">The source or a model file does not exist.</exception>
        public void Execute(GrammarFile file, bool writeLog)
        {
            if (string.IsNullOrEmpty(AcousticModelFilepath.Value))
            {
                throw new InvalidOperationException("AcousticModelFilepath must be set before a grammar is compiled.");
            }
            if (UseCLC.Value && string.IsNullOrEmpty(CLC_Filepath.Value))
            {
                throw new InvalidOperationException("CLC_Filepath must be set when UseCLC is on.");
            }
            var output = Path.Combine(_directory, file.OutputPath);
            GrammarCompilation.Compile(
                Path.Combine(_directory, file.SourcePath),
                output,
                AcousticModelFilepath.Value,
                UseCLC.Value ? CLC_Filepath.Value : null,
                writeLog ? Path.ChangeExtension(output, ".log") : null);
        }
    }
}
