/*
 * Turns an error headline and hint into localized resource text and shows it as an error box. The
 * enum overload maps each value to its resource string. The two-string overload joins title and
 * details. The one-string overload posts MessageBox.Show to the application dispatcher, so callers
 * on any thread can report an error without blocking on the box.
 */
using System.Windows.Threading;
using System.Windows;
using AppResources.Properties;

namespace Cyvivia.Classes
{
    using Resources = AppResources.Properties.Resources;

    static class ClientCommErrorMsgs
    {
        public enum MessageTitleType
        {
            ErrorWhileLaunchingSession,
            ErrorWhileStartingScreenCapture
        }

        public enum MessageDetailsType
        {
            MaxNumberOfSessions,
            OpeningFileError,
            LaunchingVelocityClientError,
            CommunicationError
        }

        public static void ShowErrorMsgBox(MessageTitleType msgTitle, MessageDetailsType msgDetails)
        {
            // Both lines start empty, so an enum value with no matching case leaves that line
            // blank. For example, an undefined title value still shows the details under an empty
            // first line.
            string messageTitle= string.Empty;
            string messageDetails = string.Empty;

            //First Line (might change depending on the error)
            switch (msgTitle)
            {
                case MessageTitleType.ErrorWhileLaunchingSession:
                    messageTitle = Resources.ErrorWhileLaunchingSession;
                    break;
                case MessageTitleType.ErrorWhileStartingScreenCapture:
                    messageTitle = Resources.ErrorWhileStartingScreenCapture;
                    break;
                default:
                    break;
            }

            //Second line (hint for the user)
            switch (msgDetails)
            {
                case MessageDetailsType.MaxNumberOfSessions:
                    messageDetails = Resources.VelocityClientMaxNumberOfSessionsRunning;
                    break;
                case MessageDetailsType.OpeningFileError:
                    messageDetails = Resources.VelocityClientErrorWhileOpeningHostProfileFile;
                    break;
                case MessageDetailsType.LaunchingVelocityClientError:
                    messageDetails = Resources.CannotLaunchVelocityClient;
                    break;
                case MessageDetailsType.CommunicationError:
                    messageDetails = Resources.CannotComunicateWithVelocityClient;
                    break;
                default:
                    break;
            }
            
            ShowErrorMsgBox(messageTitle, messageDetails);
        }

        public static void ShowErrorMsgBox(string msgTitle, string msgDetails)
        {
            // The newline puts the title on the first line and the hint on the second, inside the
            // one message text.
            ShowErrorMsgBox(msgTitle + "\n" + msgDetails);
        }

        public static void ShowErrorMsgBox(string msg)
        {
            // InvokeAsync queues the box on the UI thread and returns at once, so this method does
            // not wait for the user to press OK.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                MessageBox.Show(msg, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            });
        }
    }
}
