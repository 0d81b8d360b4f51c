/*
 * Base for the view-model classes, which raises PropertyChanged. Thanks to CallerMemberName, a
 * setter that calls OnPropertyChanged() with no argument reports its own property name.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace WelveRel.ViewModel
{
    public class NotifyPropertyImplementation : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event is null while nothing is subscribed, so the method returns early.
            if (this.PropertyChanged == null)
                return;

            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
