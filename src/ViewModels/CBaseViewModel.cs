using System.ComponentModel;

namespace BelviLix.Plugins.Features1.UI.ViewModels
{
    /// <summary>
    /// Base of the view models: tells the bindings which property changed.
    /// </summary>
    public class CBaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
