/*
 * Named areas, from screens to export, as plain ordinals from 0.
 */
namespace Cyvivia.Telemetry
{
    public enum FlowItems
    {
        Screens,
        Keyboards,
        Scripts,
        Settings,
        Host,
        Import,
        Export
    }
}
