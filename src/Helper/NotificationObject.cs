namespace pridelin.Helper
{
    using System.ComponentModel;

    /// <summary>
    /// Base of the view models, the change-notification type that bindings look for. No view model
    /// property changes after it is bound, so nothing is raised.
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }
    }
}
