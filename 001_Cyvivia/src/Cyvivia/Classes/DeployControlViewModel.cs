/*
 * Lets a WPF view post a file stream to a configured URL and reflect the result in bindable
 * progress, success and error properties. A caller sets URL and UserName (seeded from the current
 * project), then calls POSTToAvalanche, which builds a DelpoyWebRequestArgs and runs
 * SendWebRequest on a background task. The outcome is routed through CallCallback into the
 * success, error and complete handlers, and the complete handler raises AvalancheDeployComplete. A
 * single static HttpClient is shared by every instance, and its certificate callback shows a
 * dialog on the UI thread when TLS validation reports errors. Each UI-bound update is marshalled
 * onto the dispatcher thread with a blocking Invoke.
 */
using Cyvivia.Models;
using Cyvivia.Resources.Controls;
using Cyvivia.ViewModels;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Cyvivia.Classes
{
    public class DeployControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Created lazily on the first SendWebRequest and reused afterwards; the cancelled branch
        /// in SendWebRequest reads its state to choose a message.
        /// </summary>
        private CancellationTokenSource _cancelationTokenSource;
        /// <summary>
        /// Static, so one client and one certificate callback serve every instance; the callback
        /// stays bound to whichever instance first created the client.
        /// </summary>
        private static HttpClient _httpClient;
        private static readonly ILog _logger = LogManager.GetLogger("velocity.console.DeployToAvalancheContolVM");
        private ProjectManager projectManager;
        /// <summary>
        /// Holds the server certificate while the certificate dialog is open, so the dialog can
        /// read it through this view model.
        /// </summary>
        public X509Certificate2 RecievedCert;

        /// <summary>
        /// Raised once at the end of each POST attempt with the same success value and message that
        /// CompleteCallback receives.
        /// </summary>
        public event CompleteAvalanchDeployHandler AvalancheDeployComplete;
        public delegate void CompleteAvalanchDeployHandler(object sender, bool? success, string message);

        public HttpClient HttpClient
        {
            get
            {
                return _httpClient;
            }
            set
            {
                _httpClient = value;
            }
        }

        private string _userName;
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                this.OnPropertyChanged(nameof(UserName));
            }
        }

        private string _url;
        public string URL
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
                this.OnPropertyChanged(nameof(URL));
            }
        }

        private ObservableCollection<ErrorMessage> _errorMessages;
        public ObservableCollection<ErrorMessage> ErrorMessages
        {
            get
            {
                return _errorMessages;
            }
            set
            {
                _errorMessages = value;
                this.OnPropertyChanged(nameof(ErrorMessages));
            }
        }

        private bool _isValid;
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
                this.OnPropertyChanged(nameof(IsValid));
            }
        }

        private int _progress;
        public int Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
                this.OnPropertyChanged(nameof(Progress));
            }
        }

        private Visibility _progressVisibility = Visibility.Collapsed;
        public Visibility ProgressVisibility
        {
            get
            {
                return _progressVisibility;
            }
            set
            {
                _progressVisibility = value;
                this.OnPropertyChanged(nameof(ProgressVisibility));
            }
        }

        private Visibility _progressBarVisibility;
        public Visibility ProgressBarVisibility
        {
            get
            {
                return _progressBarVisibility;
            }
            set
            {
                _progressBarVisibility = value;
                this.OnPropertyChanged(nameof(ProgressBarVisibility));
            }
        }

        private Visibility _successVisibility = Visibility.Collapsed;
        public Visibility SuccessVisibility
        {
            get
            {
                return _successVisibility;
            }
            set
            {
                _successVisibility = value;
                this.OnPropertyChanged(nameof(SuccessVisibility));
            }
        }

        /// <summary>
        /// Set only inside HandleCertificate; like CertName and CertIssuer, it raises no change
        /// notification.
        /// </summary>
        public string ChainError
        {
            get;
            set;
        }

        public string CertName
        { 
            get; 
            set; 
        }
        
        public string CertIssuer 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Project values are copied once here, so changing the project later does not update URL
        /// or UserName.
        /// </summary>
        public DeployControlViewModel()
        {
            _errorMessages = new ObservableCollection<ErrorMessage>();

            // Set up security protocols enabled by default to what we need.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // When no project is open, URL and UserName stay null and `new Uri(URL)` later fails,
            // which takes the parameter-error path.
            projectManager = ProjectManager.Instance;

            if (projectManager.CurrentProject != null)
            {
                string url = projectManager.CurrentProject.AvalancheDeployURL;
                string username = projectManager.CurrentProject.AvalancheDeployUserName;
                URL = !string.IsNullOrEmpty(url) ? url : "";
                UserName = !string.IsNullOrEmpty(username) ? username : "";
            }
        }

        /// <summary>
        /// Returns true at once when validation found no errors. Otherwise it fills ChainError,
        /// CertName and CertIssuer and shows a modal dialog on the UI thread, and its result
        /// accepts or rejects the connection.
        /// </summary>
        private bool HandleCertificate(Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            bool? result = null;
            if (error != SslPolicyErrors.None)
            {
                // Invoke blocks the network thread until the user closes the dialog, so the result
                // is known before the checks below; with no Application, result stays null.
                System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
                {
                    // Reports the first chain status if there is one, otherwise the
                    // SslPolicyErrors flags, for example RemoteCertificateNameMismatch.
                    ChainError = chain.ChainStatus.Length > 0 ? chain.ChainStatus[0].Status.ToString() : error.ToString();
                    RecievedCert = new X509Certificate2(cert);
                    CertName = RecievedCert.SubjectName.Name;
                    CertIssuer = RecievedCert.Issuer;
                    // Built after the values are set: the dialog binds to them, and they raise no
                    // change notification.
                    var certificateDialog = new CertificateDialog(this);
                    result = certificateDialog.ShowDialog();
                });
            }
            else
            {
                return true;
            }

            // A null dialog result (closed without a choice, or no dispatcher) rejects the
            // certificate.
            if (result == null)
            {
                return false;
            }

            return (bool)result;
        }

        /// <summary>
        /// namePass goes straight into a Basic Authorization header, so the caller must supply it
        /// already encoded; an empty value sends no header. The method returns once the background
        /// task starts and reports the outcome only through the callbacks.
        /// </summary>
        public void POSTToAvalanche(string namePass, Stream fileStream)
        {
            // Get the required web request args.
            DelpoyWebRequestArgs webReqArgs = new DelpoyWebRequestArgs();
            if (_httpClient == null)
            {

                // Only WebRequestHandler exposes ServerCertificateValidationCallback, the hook
                // HandleCertificate needs; the 10000 ms timeout means a request fails after 10
                // seconds.
                WebRequestHandler handler = new WebRequestHandler();
                handler.ServerCertificateValidationCallback += HandleCertificate;
                _httpClient = new HttpClient(handler)
                {
                    Timeout = TimeSpan.FromMilliseconds(10000.0)
                };

            }

            bool error = false;
            try
            {
                // A null, empty or malformed URL throws here; the error is logged and reported
                // later, after the callbacks have been set.
                webReqArgs.Uri = new Uri(URL);
            }
            catch (Exception ex)
            {
                _logger.Error("SendWebRequest: Invalid url", ex);
                error = true;
            }

            webReqArgs.Accepts = "*/*";
            webReqArgs.ContentType = "application/octet-stream";
            webReqArgs.DataStream = fileStream;
            webReqArgs.Username = UserName;

            webReqArgs.SuccessCallback = new Action<bool?, string>(SuccessCallback);
            webReqArgs.ErrorCallback = new Action<bool?, string>(ErrorCallback);
            webReqArgs.CompleteCallback = new Action<bool?, string>(CompleteCallback);

            // On bad parameters the error and complete callbacks both receive null as the result,
            // so AvalancheDeployComplete sees null rather than false.
            if (error)
            {
                CallCallback(webReqArgs.ErrorCallback, null, null, AppResources.Properties.Resources.ParametersError);
                CallCallback(webReqArgs.CompleteCallback, null, null, AppResources.Properties.Resources.ParametersError);
                return;
            }

            // Cancels anything still in flight on the shared client before the new request starts.
            _httpClient.CancelPendingRequests();
            // Progress moves through four steps: 25 here, 50 just before sending, 75 once any
            // response arrives and 100 only on a 2xx status.
            UpdateProgress(25);

            // The request runs on a thread-pool task because SendWebRequest blocks on the send.
            Task webReqTask = new Task(() => SendWebRequest(webReqArgs, namePass));
            webReqTask.Start();
        }

        /// <summary>
        /// Sends one POST synchronously and then makes exactly one CompleteCallback call. An
        /// exception or a non-2xx status also gives one ErrorCallback call, and a 2xx status gives
        /// one SuccessCallback call. It calls this class's handlers directly rather than the
        /// delegates stored in webReqArgs.
        /// </summary>
        public void SendWebRequest(DelpoyWebRequestArgs webReqArgs, string namePass)
        {
            if (_cancelationTokenSource == null)
            {
                _cancelationTokenSource = new CancellationTokenSource();
            }

            HttpResponseMessage response = null;
            // These defaults are what CompleteCallback receives if an exception left no response.
            string message = "error";
            bool? success = false;
            try
            {
                HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, webReqArgs.Uri);
                if (!string.IsNullOrEmpty(namePass))
                {
                    requestMessage.Headers.Authorization = new AuthenticationHeaderValue("Basic", namePass);
                }
                if (webReqArgs.Accepts != null)
                {
                    requestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(webReqArgs.Accepts));
                }

                if (webReqArgs.DataStream != null)
                {
                    StreamContent stream = new StreamContent(webReqArgs.DataStream);
                    stream.Headers.ContentType = new MediaTypeHeaderValue(webReqArgs.ContentType);

                    requestMessage.Content = stream;
                }

                UpdateProgress(50);
                // Blocking on Result wraps send failures in AggregateException, which is why the
                // catch below unwraps it.
                response = _httpClient.SendAsync(requestMessage, _cancelationTokenSource.Token).Result;
            }
            catch (Exception ex)
            {
                if (ex is AggregateException aggregateEx)
                {
                    // A TaskCanceledException comes from either the token or the client timeout;
                    // an uncancelled token means the 10-second timeout was hit.
                    if (aggregateEx.InnerExceptions[0] is TaskCanceledException)
                    {
                        if (_cancelationTokenSource.IsCancellationRequested)
                        {
                            message = AppResources.Properties.Resources.ErrorSendingTheMessage + ": " + AppResources.Properties.Resources.TaskUnexpectedlyEnded + ".";
                        }
                        else
                        {
                            message = AppResources.Properties.Resources.ErrorSendingTheMessage + ": " + AppResources.Properties.Resources.TimeoutWasReached + ".";
                        }
                    }
                    else
                    {
                        // For other aggregate failures the message comes from the inner
                        // exception's own inner exception, so it can be empty when that is null.
                        message = AppResources.Properties.Resources.ErrorSendingTheMessage + ": " + aggregateEx.InnerExceptions[0].InnerException?.Message + ".";
                    }
                }
                else
                {
                    // Puts the localized word for location in place of the parameter name that
                    // exception messages can contain.
                    message = AppResources.Properties.Resources.ErrorSendingTheMessage + ": " + ex.Message.Replace("requestUri", AppResources.Properties.Resources.Location) + ".";
                }

                CallCallback(ErrorCallback, success, response, message);
            }

            if (response != null)
            {
                UpdateProgress(75);
                // Only 200–299 counts as success; a 404, for example, is reported as the
                // ErrorStatusCode text followed by NotFound.
                if (((int)response.StatusCode >= 200) && ((int)response.StatusCode < 300))
                {
                    success = true;
                    message = AppResources.Properties.Resources.DeploymentSuccessful;
                    CallCallback(SuccessCallback, success, response);
                    UpdateProgress(100);
                }
                else
                {
                    message = string.Format("{0}: {1}", AppResources.Properties.Resources.ErrorStatusCode, response.StatusCode);
                    CallCallback(ErrorCallback, success, response, message);
                }
            }

            CallCallback(CompleteCallback, success, response, message);
        }
            
        /// <summary>
        /// args are expected as (result, response, message). A response with a non-empty
        /// ReasonPhrase takes priority over the message, so a 200 "OK" reply passes "OK", not the
        /// success text, to CompleteCallback. Exceptions thrown by a handler are logged and
        /// swallowed so one failing handler does not stop the rest of the sequence.
        /// </summary>
        private void CallCallback(Action<bool?, string> func, params object[] args)
        {
            if (func != null)
            {
                try
                {
                    bool? result = null;

                    if (args.Length > 0)
                    {
                        result = (bool?)args[0];
                    }

                    HttpResponseMessage message = (args[1] as HttpResponseMessage);
                    if (message != null && !string.IsNullOrEmpty(message.ReasonPhrase))
                    {
                        func(result, message.ReasonPhrase);
                    }
                    else if (args.Length > 2 && args[2] is string)
                    {
                        func(result, (String)args[2]);
                    }
                    else
                    {
                        func(result, "");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("SendWebRequest: Error occured during executing callback, exception msg: " + ex.Message);
                }
            }
        }

        private void SuccessCallback(bool? result, string message)
        {
            UpdateSuccessVisible(true);
        }

        private void ErrorCallback(bool? result, string message)
        {
            AddErrorMessage(message);
            // Hides the progress area after recording the error, so the view shows only the error
            // list.
            UpdateProgressVisibility(Visibility.Collapsed);
        }

        private void CompleteCallback(bool? result, string message)
        {
            AvalancheDeployComplete?.Invoke(this, result, message);
        }

        /// <summary>
        /// Marks the view model invalid even when the message is empty; only non-empty messages are
        /// logged and added to the list.
        /// </summary>
        public void AddErrorMessage(string message)
        {
            IsValid = false;
            if (!String.IsNullOrEmpty(message))
            {
                ErrorMessage error = new ErrorMessage(message);
                _logger.Error(error.Message);
                System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
                {
                    ErrorMessages.Add(error);
                    ProgressVisibility = Visibility.Collapsed;
                    // Raised explicitly even though Add already notifies through the collection,
                    // so bindings on the property itself refresh too.
                    OnPropertyChanged(nameof(ErrorMessages));
                });
            }
        }

        /// <summary>
        /// Clears errors and sets IsValid back to true, then switches the view from the success
        /// indicator back to the progress bar, ready for another attempt.
        /// </summary>
        public void ResetStatusMessages()
        {
            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                ErrorMessages.Clear();
                IsValid = true;
                OnPropertyChanged(nameof(ErrorMessages));
            });
            UpdateSuccessVisible(false);
        }

        /// <summary>
        /// Wraps one error line for the ErrorMessages list; Message raises no change notification,
        /// so it should be set before the item is shown.
        /// </summary>
        public class ErrorMessage : ViewModelBase
        {
            private string _message;
                
            public string Message
            {
                get
                {
                    return this._message;
                }
                set
                {
                    this._message = value;
                }
            }

            public ErrorMessage(string msg)
            {
                this._message = msg;
            }
        }

        public void UpdateProgress(int progress)
        {
            // Invoke is synchronous and does nothing when no Application or dispatcher exists, so
            // progress updates are dropped outside a running WPF app.
            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                Progress = progress;
            });
        }

        public void UpdateProgressVisibility(Visibility visibility)
        {
            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                ProgressVisibility = visibility;
            });
        }

        /// <summary>
        /// The progress bar and the success indicator are always switched together, so exactly one
        /// of them is visible after each call.
        /// </summary>
        public void UpdateSuccessVisible(bool visible)
        {
            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                if (visible)
                {
                    ProgressBarVisibility = Visibility.Collapsed;
                    SuccessVisibility = Visibility.Visible;
                }
                else
                {
                    SuccessVisibility = Visibility.Collapsed;
                    ProgressBarVisibility = Visibility.Visible;
                }
            });
        }
    }

    /// <summary>
    /// Carries the request settings and the three callbacks from POSTToAvalanche; only Uri,
    /// Accepts, ContentType and DataStream shape the outgoing request.
    /// </summary>
    public class DelpoyWebRequestArgs
    {
        public Uri Uri { get; set; }
        public Action<bool?, string> SuccessCallback { get; set; }
        public Action<bool?, string> ErrorCallback { get; set; }
        public Action<bool?, string> CompleteCallback { get; set; }
        public Stream DataStream { get; set; }
        public string Username { get; set; }
        public string ContentType { get; set; }
        public string Accepts { get; set; }

        public DelpoyWebRequestArgs()
        {
        }
    }
}
