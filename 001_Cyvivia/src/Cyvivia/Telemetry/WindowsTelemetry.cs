/*
 * Reads and writes per-user registry settings for telemetry under two keys, one for the client and
 * one for the console: an account id, an enabled switch and a last-update date. Missing values are
 * created with defaults on first read, so later runs see the same id and setting. It also guesses
 * whether the user is in Europe from the region's currency and name or from the UTC offset, which
 * is used to choose an instrumentation key.
 */
using System;
using System.Globalization;
using Microsoft.ApplicationInsights;
using Microsoft.Win32;

namespace Cyvivia.Telemetry
{
    public class WindowsTelemetry
    {
        public const string DefaultInstrumentationKey = "<default-instrumentation-key>";
        public const string EuropeInstrumentationKey = "<europe-instrumentation-key>";
        public static TelemetryClient TelemetryClient { get; private set; }

        private const string keyName_client = @"HKEY_CURRENT_USER\Software\Velocity Client";
        private const string keyName_console = @"HKEY_CURRENT_USER\Software\Velocity Console";
        private const string valName_AccountId = "AccountId";
        private const string valName_TelemetryEnabled = "TelemetryEnabled";
        private const string valName_LastUpdate = "LastUpdate";

        /// <summary>
        /// True when the year differs or the day of year has moved forward; for example a
        /// lastUpdate on day 40 checked on day 41 of the same year gives true, and checked on day
        /// 40 gives false.
        /// </summary>
        public static bool IsNextDay(DateTime lastUpdate)
        {
            var now = DateTime.Now;

            return
                (now.Year != lastUpdate.Year) ||
                (now.DayOfYear > lastUpdate.DayOfYear)
                ;
        }

        public static string GetAccountId_Console()
        {
            // Registry.GetValue gives null when the key or value is missing, and the as cast gives
            // null for a non-string value; either way a new GUID is stored and returned.
            var accountId = Registry.GetValue(keyName_console, valName_AccountId, null) as string;
            if (accountId == null)
            {
                accountId = Guid.NewGuid().ToString();
                Registry.SetValue(keyName_console, valName_AccountId, accountId);
            }

            return accountId;
        }

        public static bool CheckEnabled_Console()
        {
            var enabled = Registry.GetValue(keyName_console, valName_TelemetryEnabled, null) as string;
            if (enabled == null)
            {
                Registry.SetValue(keyName_console, valName_TelemetryEnabled, "true");
                return true;
            }

            // The comparison is ordinal and case-sensitive, so only the exact text true enables
            // telemetry and a stored True disables it.
            return enabled.Equals("true");
        }

        public static string GetAccountId_Client()
        {
            var accountId = Registry.GetValue(keyName_client, valName_AccountId, null) as string;
            if (accountId == null)
            {
                accountId = Guid.NewGuid().ToString();
                Registry.SetValue(keyName_client, valName_AccountId, accountId);
            }

            return accountId;
        }

        public static bool CheckEnabled_Client()
        {
            var enabled = Registry.GetValue(keyName_client, valName_TelemetryEnabled, null) as string;
            if (enabled == null)
            {
                Registry.SetValue(keyName_client, valName_TelemetryEnabled, "true");
                return true;
            }

            return enabled.Equals("true");
        }

        public static DateTime CheckDate_client()
        {
            // A missing key gives null, turned into 0 by the null-coalescing step, and a missing
            // value gives the 0 default.
            var data = (Int64?) Registry.GetValue(keyName_client, valName_LastUpdate, (Int64) 0) ?? 0L;
            if(data == 0) // Doesn't exist
            {
                // A default DateTime serializes to 0 with ToBinary, so the stored value stays 0
                // and the method returns DateTime.MinValue until UpdateDate_client records a real
                // date.
                var date = new DateTime();
                data = date.ToBinary();
                Registry.SetValue(keyName_client, valName_LastUpdate, data, RegistryValueKind.QWord);
            }

            return DateTime.FromBinary(data);
        }

        public static void UpdateDate_client(DateTime latestUdate)
        {
            Registry.SetValue(keyName_client, valName_LastUpdate, latestUdate.ToBinary(), RegistryValueKind.QWord);
        }

        public static bool InEurope()
        {
            return IsEUCulture() || InEuropeTimezone(); 
        }

        static bool InEuropeTimezone()
        {
            var offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            // Offset hours from 0 to 3 count as Europe; UTC+2 gives 2 and true, UTC-5 gives -5 and
            // false.
            if(offset.Hours >=0 && offset.Hours <= 3)
            {
                return true; // This would at least include all of Europe
            }

            return false;
        }

        static bool IsEUCulture()
        {
            var region = RegionInfo.CurrentRegion;

            // Any region using the euro counts, and the names below add eight regions with other
            // currencies.
            if (string.Equals(region.ISOCurrencySymbol, "EUR", StringComparison.Ordinal))
            {
                return true;
            }

            if (string.Equals(region.Name, "GB", StringComparison.Ordinal) || // Britain
                string.Equals(region.Name, "BG", StringComparison.Ordinal) || // Bulgaria
                string.Equals(region.Name, "DK", StringComparison.Ordinal) || // Denmark
                string.Equals(region.Name, "HR", StringComparison.Ordinal) || // Croatia
                string.Equals(region.Name, "HU", StringComparison.Ordinal) || // Hungary
                string.Equals(region.Name, "PL", StringComparison.Ordinal) || // Poland
                string.Equals(region.Name, "RO", StringComparison.Ordinal) || // Romania
                string.Equals(region.Name, "SE", StringComparison.Ordinal))   // Sweden
            {
                return true;
            }

            return false;
        }
    }
}
