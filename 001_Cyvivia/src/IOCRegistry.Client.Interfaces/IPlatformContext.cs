namespace IOCRegistry.Client.Interfaces
{
    /// <summary>
    /// The platform a client runs the scripts on. The console has none and passes null.
    /// </summary>
    public interface IPlatformContext
    {
    }
}
