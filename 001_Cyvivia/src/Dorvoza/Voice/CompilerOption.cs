namespace Dorvoza.Voice
{
    /// <summary>
    /// One setting of a <see cref="GrammarCompiler"/>, read when a grammar is compiled.
    /// </summary>
    public class CompilerOption<T>
    {
        public T Value { get; set; }
    }
}
