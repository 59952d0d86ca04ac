/*
 * Holds the slide text and image that a view displays, and raises PropertyChanged with the
 * property's name on each assignment so that bound controls refresh. SetSlidText and SetImageData
 * both go through the property setters, so they notify too.
 */
using System.ServiceProcess;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Media;
namespace pridelin.classes
{
   class MainModel : INotifyPropertyChanged
   {
        public event PropertyChangedEventHandler PropertyChanged;
        public void SetImageData(BitmapImage data)
        {
            // BitmapImage derives from ImageSource, so it can be stored directly.
            ImageSource = data;
        }
        public void SetSlidText(string data)
        {
            SlidText = data;
        }
        public string SlidText
        {
            get
            {
                return this.slidText;
            }
            set
            {
                this.slidText = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnPropertyChanged("SlidText");
            }
        }

        public ImageSource ImageSource
        {
            get
            {
                return this.imageSource;
            }
            set
            {
                this.imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        private string slidText;
        private ImageSource imageSource;

        protected void OnPropertyChanged(string name)
        {

            // The local copy keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

    }
}
