using System;
using System.IO;
using ConsoleClientComm_Shared;

namespace Cyvivia.Classes;
public partial class ClientCommWrapper
{
    /// <summary>
    /// Deletes the temporary host profile that ProjectView deployed for the rapid screen capture
    /// (ChooseLocalTempFileForRapidCapture), once the capture has ended or failed. A missing file
    /// is fine. A file the client still holds is left and logged: the next capture overwrites it.
    /// </summary>
    private void DeleteTemporaryRapidScreenCaptureHPFile()
    {
        string path = Path.Combine(VelocityClientHelpers.GetVelocityClientExternalStoragePath(),
            VelocityClientHelpers.GetRapidScreenCaptureTempHostProfileName() + BundleService.DeploymentExtension);
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            log.Warn("Could not delete the temporary rapid screen capture host profile " + path, e);
        }
    }
}
