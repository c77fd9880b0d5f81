/*
 * Holds a list of flow strings, starting empty rather than null.
 */
using System.Collections.Generic;

namespace Cyvivia.Telemetry
{
    public class TelemetryData
    {
        public List<string> Flow { get; set; } = new List<string>();
    }
}
