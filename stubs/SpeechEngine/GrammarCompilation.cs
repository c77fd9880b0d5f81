// Stand-in for the Speakeasy speech engine's grammar compiler (an outside engine that no registry
// serves). It recognizes no speech: it checks its inputs and writes an output that records them.
using System.IO;
using System.Text;

namespace SpeechEngine
{
    public static class GrammarCompilation
    {
        /// <summary>
        /// Writes <paramref name="outputPath"/> naming the inputs, followed by the grammar text.
        /// <paramref name="clcPath"/> and <paramref name="logPath"/> may be null.
        /// </summary>
        public static void Compile(string grammarPath, string outputPath, string acousticModelPath, string clcPath, string logPath)
        {
            foreach (var input in new[] { grammarPath, acousticModelPath, clcPath })
            {
                if (input != null && !File.Exists(input))
                {
                    throw new FileNotFoundException("Speech engine input not found: " + input, input);
                }
            }
            var record = new StringBuilder()
                .Append("stand-in compiled grammar\n")
                .Append("grammar: ").Append(Path.GetFileName(grammarPath)).Append('\n')
                .Append("acoustic model: ").Append(Path.GetFileName(acousticModelPath)).Append('\n')
                .Append("clc: ").Append(clcPath == null ? "none" : Path.GetFileName(clcPath)).Append("\n\n")
                .Append(File.ReadAllText(grammarPath, Encoding.UTF8));
            File.WriteAllText(outputPath, record.ToString(), new UTF8Encoding(false));
            if (logPath != null)
            {
                File.WriteAllText(logPath, "compiled " + grammarPath + " into " + outputPath + "\n");
            }
        }
    }
}
