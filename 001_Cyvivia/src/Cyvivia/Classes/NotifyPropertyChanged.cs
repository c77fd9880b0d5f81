/*
 * Base class for change notification. Callers raise PropertyChanged either by name, filled in from
 * the calling member by default, or from a lambda such as () => Name.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Cyvivia.Classes
{
	public abstract class NotifyPropertyChanged : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;

			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		protected virtual void OnPropertyChanged<T>(Expression<Func<T>> expression)
		{
			if (expression == null)
				return;

			// Only a plain member access gives a name. Any other lambda body is ignored silently
			// and raises no event.
			var body = expression.Body as MemberExpression;

			if (body == null)
				return;

			OnPropertyChanged(body.Member.Name);
		}
	}
}
