namespace Dorvoza.Render
{
    /// <summary>
    /// What the modern screen is rendered for: editing a screen template, or editing the theme.
    /// </summary>
    public enum RenderMode
    {
        DisplayEdit,
        ThemeEdit
    }
}
