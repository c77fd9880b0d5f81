namespace Dorvoza.Render
{
    /// <summary>
    /// Runs a script while a screen is rendered and gives its result as text.
    /// </summary>
    public delegate string EvaluateJavaScriptDelegate(string script);
}
