/*
 * Sets up an Application Insights client for the console when the registry setting allows it, and
 * flushes it on request. SetupTelemetry must run first: it picks a regional instrumentation key,
 * fills context such as session, user, version, culture and time zone, and sends a ConsoleStart
 * event; Flush does nothing unless that setup ran with telemetry enabled.
 */
using Microsoft.ApplicationInsights;
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace Cyvivia.Telemetry
{
    static class ConsoleTelemetry
    {
        public static TelemetryClient TelemetryClient { get; private set; }

        /// <summary>
        /// Set only when setup ran with telemetry enabled, so Flush skips all work for a console
        /// with telemetry turned off.
        /// </summary>
        static bool _sending;

        internal static void SetupTelemetry()
        {
            if (WindowsTelemetry.CheckEnabled_Console())
            {
                _sending = true;

                TelemetryClient = new TelemetryClient();
                if (WindowsTelemetry.InEurope())
                {
                    TelemetryClient.InstrumentationKey = WindowsTelemetry.EuropeInstrumentationKey;
                }
                else
                {
                    TelemetryClient.InstrumentationKey = WindowsTelemetry.DefaultInstrumentationKey;
                }

                TelemetryClient.Context.Cloud.RoleInstance = "console";
                TelemetryClient.Context.Session.Id = Guid.NewGuid().ToString();
                TelemetryClient.Context.Device.OperatingSystem = Environment.OSVersion.ToString();

                TelemetryClient.Context.User.Id = WindowsTelemetry.GetAccountId_Console();
                TelemetryClient.Context.Component.Version =
                    Assembly.GetExecutingAssembly().GetName().Version.ToString();

                TelemetryClient.Context.GlobalProperties.Add("Culture", CultureInfo.InstalledUICulture.Name);
                TelemetryClient.Context.GlobalProperties.Add(
                    "TZ", TimeZone.CurrentTimeZone.StandardName);

                TelemetryClient.TrackEvent("ConsoleStart");
            }
        }

        public static void Flush()
        {
            if (_sending)
            {
                TelemetryClient?.Flush();
                // Gives buffered items a second to be sent after Flush before the caller goes on.
                Thread.Sleep(1000);
            }
        }
    }
}
