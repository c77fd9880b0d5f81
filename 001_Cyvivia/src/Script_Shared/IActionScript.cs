namespace Script_Shared
{
    /// <summary>
    /// An action parsed from a command, as the script code that performs it.
    /// </summary>
    public interface IActionScript
    {
        string Build();
    }
}
