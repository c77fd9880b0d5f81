/*
 * Reports the outcome of a rapid screen capture as a telemetry event named
 * "ConsoleRapidScreenCapture", with the result stored under the key "result". The nested constants
 * supply result strings for that event.
 */
using System.Collections.Generic;

namespace Cyvivia.Telemetry
{
	public static class RapidScreenCaptureTelemetry
	{
		public static class RapidScreenCaptureTelemetryResults
		{
			public const string ErrorMaxSessionNumber = "ErrorMaxNumberOfSessions";
			public const string ErrorOpeningFile = "ErrorCannotOpenFile";
			public const string ErrorLaunchingVelocityClient = "ErrorWhileLaunchingVelocityClient";
			public const string ErrorCommunicationWithVelocityClient = "ErrorCommunicationWithVelocityClient";
			public const string Success = "Success";
		}

		public static void SendTelemetry(string result)
		{
			var client = ConsoleTelemetry.TelemetryClient;
			// When there is no telemetry client, nothing is sent and no error is raised.
			if (client != null)
			{
				var properties = new Dictionary<string, string>();
				properties.Add( "result", result );
				client.TrackEvent("ConsoleRapidScreenCapture", properties);
			}

		}
	}

}
