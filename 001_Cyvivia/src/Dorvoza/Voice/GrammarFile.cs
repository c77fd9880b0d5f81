namespace Dorvoza.Voice
{
    /// <summary>
    /// One grammar for <see cref="GrammarCompiler.Execute"/>: both paths are relative to the
    /// compiler's folder, as a file name such as "menu.bnf" and "menu.fcf".
    /// </summary>
    public class GrammarFile
    {
        public string SourcePath { get; set; }

        public string OutputPath { get; set; }
    }
}
