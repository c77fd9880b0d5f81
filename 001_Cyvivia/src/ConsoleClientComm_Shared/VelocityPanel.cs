namespace ConsoleClientComm_Shared
{
    public static class VelocityPanel
    {
        /// <summary>
        /// Passed to HostShellMediator.InsertFileIntoVelocityPanel in place of a path for the
        /// capture files after the first one of a rapid capture: it means "the rapid capture
        /// files", whose import the client app drives.
        /// </summary>
        public const string RapidScreenCaptureVelocityConsoleFilesIdentifier = "RapidScreenCaptureConsoleFiles";
    }
}
