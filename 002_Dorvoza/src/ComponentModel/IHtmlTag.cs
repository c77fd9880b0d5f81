namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// A component written as an HTML element. ClassName names its kind for the theme css.
    /// </summary>
    public interface IHtmlTag
    {
        string Id { get; set; }
        string StyleClass { get; set; }
        string Style { get; set; }
        string CustomFontSize { get; set; }
        string ClassName { get; }
    }
}
