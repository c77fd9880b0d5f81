namespace Dorvoza.Parser
{
    /// <summary>
    /// A node of a pattern, evaluated at a position of a token stream.
    /// </summary>
    public interface INode
    {
        bool Eval(ITokenStreamIterator tokenStream);
    }

    /// <summary>
    /// Tells whether a token stream is a screen of one kind.
    /// </summary>
    public interface IRecognizer
    {
        bool IsScreenType(TokenStream tokenStream);
    }

    public enum ScreenType
    {
        Message,
        Menu,
        SignOn,
        Input,
        Partial,
        Default
    }
}
