namespace ClientLibrary.Scripting.Interfaces
{
    /// <summary>
    /// The device's scanner, as the Scanner script object drives it.
    /// </summary>
    public interface IScanFunctions
    {
        void Enable(bool enable);
        void SwitchScanner(string scannerName);
        void ToggleLaser(bool on);
        void EnableSymbology(string symbology, bool enable);
        void ScanTerminator(string terminator);
    }
}
