namespace Dorvoza.ComponentModel
{
    /// <summary>
    /// A component that copies its value from a screen location such as "[2,5:10]"; Length is the
    /// size part of that location.
    /// </summary>
    public interface IDynamicComponent
    {
        string CopyValue { get; set; }
        int Length { get; }
    }
}
