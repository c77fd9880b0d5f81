/*
 * Holds one notification string in a read-write property; it starts as an empty string, not null.
 */
namespace Cyvivia.Classes
{
	public class ToastMessage
	{
		public string Notification { get { return notification; } set { notification = value; } }
		private string notification = "";
	}
}
