/*
 * Drives a named-pipe conversation with an external client process to start rapid screen captures
 * and to launch sessions. StartRapidScreenCapture and LaunchSession first make sure the client
 * process is running. They then connect the pipe through ConnectIfNotConnected and send a
 * plain-text command. Replies arrive as strings in PipeClientOnMsgReceived, which imports captured
 * files and moves the capture status through Invoked, InProgress and ReadyToCapture. Each status
 * change raises CanStartRapidScreenCaptureChanged on the UI dispatcher, and a return to
 * ReadyToCapture disposes the pipe so the next command opens a fresh one.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using log4net;
using ConsoleClientComm_Shared;
using Cyvivia.Telemetry;

namespace Cyvivia.Classes;
public partial class ClientCommWrapper
{
    /// <summary>
    /// Null while no pipe exists; CreateNewPipeConnection fills it and DeleteCurrentPipeConnection
    /// sets it back to null.
    /// </summary>
    private ConsoleClientCommClient _pipeClient;
    /// <summary>
    /// One capture moves Invoked, then InProgress, then ReadyToCapture; an error or a disconnect
    /// jumps straight back to ReadyToCapture.
    /// </summary>
    private enum RapidScreenCaptureStatuses
    {
        /// <summary> Command to capture rapid screen capture attempted (but not confirmed) </summary>
        Invoked,

        /// <summary> Screen capture started </summary>
        InProgress,

        /// <summary> Screen capture finished (or was never initiated) and capture session is finished in Velocity Client </summary>
        ReadyToCapture
    }
    
    // Enum to track if rapid screen capture is in progress
    RapidScreenCaptureStatuses _rapidScreenCaptureStatus = RapidScreenCaptureStatuses.ReadyToCapture;
    
    // Getter and setter with logic for changing availability of rapid screen capture
    RapidScreenCaptureStatuses RapidScreenCaptureStatus
    {
        get => _rapidScreenCaptureStatus;
        set
        {
            // Assigning the current value does nothing, so repeated assignments neither raise the
            // event nor dispose the pipe again.
            if (_rapidScreenCaptureStatus != value)
            {
                _rapidScreenCaptureStatus = value;
                // Call CanStartScreenCaptureChanged callback on UI thread
                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    // CanStartScreenCapture is read when the dispatcher runs this delegate, not
                    // when the status was set, so handlers see the status at that later moment.
                    CanStartRapidScreenCaptureChanged?.Invoke(CanStartScreenCapture);
                });
                if (_rapidScreenCaptureStatus == RapidScreenCaptureStatuses.ReadyToCapture)
                {
                    // Tearing the pipe down here makes ConnectIfNotConnected build a new client
                    // for the next command.
                    DeleteCurrentPipeConnection();
                }
            }
        }
    }

    /// <summary>
    /// StartRapidScreenCapture resets this for each capture; it decides whether an import passes
    /// the real file path or the shared identifier.
    /// </summary>
    private bool _firstFileImported;
    
    private static readonly ILog log = LogManager.GetLogger("velocity.console.ClientCommWrapper");
                
    // Event to call
    public event Action<bool> CanStartRapidScreenCaptureChanged;
    
    /// <summary>
    /// Both Invoked and InProgress block a new capture; only ReadyToCapture allows one.
    /// </summary>
    private bool CanStartScreenCapture => RapidScreenCaptureStatus == RapidScreenCaptureStatuses.ReadyToCapture;  

    /// <summary>
    /// Disposes any existing pipe but leaves the field set.
    /// </summary>
    public void Dispose()
    {
        _pipeClient?.Dispose();
    }

    // Creates new pipe for communication with Velocity Client (eg. LaunchNewSession: ProfileName, ScreenCaptureStartedReply)
    private void CreateNewPipeConnection()
    {
        // The old client is disposed first, so only one client with subscribed handlers is live at
        // a time.
        if (_pipeClient != null)
        {
            DeleteCurrentPipeConnection();
        }
        _pipeClient = new ConsoleClientCommClient();
        _pipeClient.CreatePipe("VelocityConsoleClientComm");
        // Handlers are subscribed on every new instance, because each reconnect creates a fresh
        // client object.
        _pipeClient.MsgReceived += PipeClientOnMsgReceived;
        _pipeClient.Disconnected += PipeClientOnDisconnected;
    }
    
    // Dispose of current pipe after done with one-time communication with VClient to ensure next command works as expected
    private void DeleteCurrentPipeConnection()
    {
        // Setting the field to null is how ConnectIfNotConnected knows it must create a new
        // client.
        _pipeClient.Dispose();
        _pipeClient = null;
    }
    
    // Process messages coming from ClientCommWrapper.dll
    private void PipeClientOnMsgReceived(string msg)
    {
        // The text after the prefix is a file name without extension; for example
        // "ScreensFileReadyToImport: abc" resolves to abc.wltsc in the client's external storage
        // folder.
        if (msg.StartsWith("ScreensFileReadyToImport: "))
        {
            // Get file name (unique timestamped identifier)
            var rsFileName = msg.Substring("ScreensFileReadyToImport: ".Length);
            string vClientAppDataPath = VelocityClientHelpers.GetVelocityClientExternalStoragePath();
            var rsFilePath = System.IO.Path.Combine(vClientAppDataPath, rsFileName + ".wltsc");
            
            // The import runs 200 ms later and is marshalled to the dispatcher, so the insert
            // happens on the UI thread.
            Task.Delay(TimeSpan.FromMilliseconds(200)).ContinueWith((t) =>
            {
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    // Act as a LayoutShell by inserting rsFilePath when importing the first file. Velocity Client takes control of the import of other files
                    if (!_firstFileImported)
                    {
                        HostShellMediator.InsertFileIntoVelocityPanel(rsFilePath);
                    }
                    else
                    {
                        HostShellMediator.InsertFileIntoVelocityPanel(VelocityPanel.RapidScreenCaptureVelocityConsoleFilesIdentifier);
                    }
                    // The flag is set after either branch, so from the second message on only the
                    // identifier is inserted, until the next StartRapidScreenCapture resets it.
                    _firstFileImported = true;
                });    
            });
            // Returning here keeps import messages out of the exact-match checks below.
            return;
        }
        
        // The remaining messages are matched by exact, case-sensitive equality.
        if (msg.Equals("ScreenCaptureStarted"))
        {
            RapidScreenCaptureStatus = RapidScreenCaptureStatuses.InProgress;
        }
        else if (msg.Equals("ErrorMaxNumberOfSessions"))
        {
            // If a capture was pending or running, the error ends it: status reset, temporary file
            // deleted, capture error shown and telemetry sent. Otherwise the error is taken as a
            // session-launch failure and is only shown.
            if (RapidScreenCaptureStatus != RapidScreenCaptureStatuses.ReadyToCapture)
            {
                RapidScreenCaptureStatus = RapidScreenCaptureStatuses.ReadyToCapture;
                DeleteTemporaryRapidScreenCaptureHPFile();
                ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileStartingScreenCapture, ClientCommErrorMsgs.MessageDetailsType.MaxNumberOfSessions);
                RapidScreenCaptureTelemetry.SendTelemetry("ErrorMaxNumberOfSessions");
            }
            else
            {
                ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileLaunchingSession, ClientCommErrorMsgs.MessageDetailsType.MaxNumberOfSessions);
            }
        }
        else if (msg.Equals("ErrorCannotOpenFile"))
        {
            // Same split as above, with the file-opening error detail.
            if (RapidScreenCaptureStatus != RapidScreenCaptureStatuses.ReadyToCapture)
            {
                RapidScreenCaptureStatus = RapidScreenCaptureStatuses.ReadyToCapture;
                DeleteTemporaryRapidScreenCaptureHPFile();
                ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileStartingScreenCapture, ClientCommErrorMsgs.MessageDetailsType.OpeningFileError);
                RapidScreenCaptureTelemetry.SendTelemetry("ErrorCannotOpenFile");
            }
            else
            {
                ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileLaunchingSession, ClientCommErrorMsgs.MessageDetailsType.OpeningFileError);
            }
        }
        else if (msg.Equals("ScreenCaptureFinished"))
        {
            // Normal end of a capture: status reset, temporary file removed and success telemetry
            // sent.
            RapidScreenCaptureStatus = RapidScreenCaptureStatuses.ReadyToCapture;
            DeleteTemporaryRapidScreenCaptureHPFile();
            RapidScreenCaptureTelemetry.SendTelemetry("Success");
        }
    }

    private void PipeClientOnDisconnected()
    {
        // A disconnect matters only while a capture is Invoked or InProgress; no message box or
        // telemetry is sent here.
        if (RapidScreenCaptureStatus == RapidScreenCaptureStatuses.Invoked || RapidScreenCaptureStatus == RapidScreenCaptureStatuses.InProgress)
        {
            RapidScreenCaptureStatus = RapidScreenCaptureStatuses.ReadyToCapture;
            DeleteTemporaryRapidScreenCaptureHPFile();
        }
    }

    // Used asynchronously to prevent blocking UI thread
    public Task<bool> ConnectIfNotConnected()
    {
        // The task is created unstarted and then started explicitly; its result is whatever
        // Connect returns, and false means no connection.
        Task<bool> pipeConnectionAttempt = new Task<bool>(() =>
        {
            if (_pipeClient == null)
            {
                CreateNewPipeConnection();
            }
            // If a client object already exists it is reused, and only Connect is called again.
            return _pipeClient.Connect();
        });
        pipeConnectionAttempt.Start();
        return pipeConnectionAttempt;
    }

    // If Velocity Client isn't running, launch it
    private bool LaunchVelocityClientIfNotRunning()
    {
        // Returns true when the client is already running or was launched, and false only when a
        // launch fails.
        if (!VelocityClientHelpers.IsVelocityClientRunning())
        {
            if (!VelocityClientHelpers.LaunchVelocityClient())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// As an async void method, callers cannot await it; failures are reported through message
    /// boxes and telemetry.
    /// </summary>
    public async void StartRapidScreenCapture()
    {
        // Silently ignored while a capture is Invoked or InProgress.
        if (CanStartScreenCapture == false)
        {
            return;
        }

        _firstFileImported = false;

        if (!LaunchVelocityClientIfNotRunning())
        {
            ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileStartingScreenCapture, ClientCommErrorMsgs.MessageDetailsType.LaunchingVelocityClientError);
            RapidScreenCaptureTelemetry.SendTelemetry("ErrorWhileLaunchingVelocityClient");
            RapidScreenCaptureStatus = RapidScreenCaptureStatuses.ReadyToCapture;
            DeleteTemporaryRapidScreenCaptureHPFile();
            return;
        }

        // Invoked is set before the await, so a second call made while connecting is rejected by
        // the check above.
        RapidScreenCaptureStatus = RapidScreenCaptureStatuses.Invoked;
        // Sending needs both a successful Connect and a non-null client.
        if (await ConnectIfNotConnected() && _pipeClient is ConsoleClientCommClient pipe)
        {
            pipe.Send("StartScreenCapture");
        }
        else
        {
            ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileStartingScreenCapture, ClientCommErrorMsgs.MessageDetailsType.CommunicationError);
            RapidScreenCaptureTelemetry.SendTelemetry("ErrorCommunicationWithVelocityClient");
            RapidScreenCaptureStatus = RapidScreenCaptureStatuses.ReadyToCapture;
            DeleteTemporaryRapidScreenCaptureHPFile();
        }
    }
    
    /// <summary>
    /// Leaves the capture status untouched; errors the client later reports for this command arrive
    /// while the status is ReadyToCapture and get the session-launch titles.
    /// </summary>
    public async void LaunchSession(string profileName)
    {
        if (!LaunchVelocityClientIfNotRunning())
        {
            ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileLaunchingSession, ClientCommErrorMsgs.MessageDetailsType.LaunchingVelocityClientError);
            return;
        }

        // For example, the profile "Warehouse" produces "LaunchNewSession: Warehouse".
        string message = "LaunchNewSession: " + profileName;
        if (await ConnectIfNotConnected() && _pipeClient is ConsoleClientCommClient pipe)
        {
            pipe.Send(message);
        }
        else
        {
            ClientCommErrorMsgs.ShowErrorMsgBox(ClientCommErrorMsgs.MessageTitleType.ErrorWhileLaunchingSession, ClientCommErrorMsgs.MessageDetailsType.CommunicationError);
        }
    }
}
