/*
 * Base class for view models, adding property-change notification and a lazily resolved
 * dispatcher.
 */
using System.Windows;
using System.Windows.Threading;
using Cyvivia.Classes;

namespace Cyvivia.ViewModels
{
    public abstract class ViewModelBase : NotifyPropertyChanged
    {
        private Dispatcher _dispatcher;
        public Dispatcher Dispatcher
        {
            // Resolved on first read and then cached. When an Application exists, its dispatcher
            // is used; otherwise the calling thread's dispatcher is used, which WPF creates if the
            // thread has none. Later reads return the same dispatcher, whatever thread they come
            // from.
            get
            {
                if (_dispatcher == null)
                {
                    if (Application.Current != null)
                    {
                        _dispatcher = Application.Current.Dispatcher;
                    }
                    else
                    {
                        _dispatcher = Dispatcher.CurrentDispatcher;
                    }
                }
                return _dispatcher;
            }
        }

        protected ViewModelBase()
        {
        }
    }
}
