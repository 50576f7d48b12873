/*
 * Base for view models: SetProperty stores a value and raises PropertyChanged with the calling
 * property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LorraNix.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private string title;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = null)
        {
            // The event is raised even when the value is unchanged, so every set refreshes
            // bindings.
            backingStore = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
