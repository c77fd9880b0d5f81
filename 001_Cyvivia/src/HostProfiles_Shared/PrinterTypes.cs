/*
 * Printer kinds with fixed values; None is 0 and so the default.
 */
namespace HostProfiles_Shared
{
    public enum PrinterTypes
    {
        None = 0,
        Bluetooth = 1,
        SerialPrinter = 2,
    }
}
