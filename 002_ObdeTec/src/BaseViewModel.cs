using System.ComponentModel;
using Newtonsoft.Json;
using SQLite;
using Xamarin.Forms;

namespace ObdeTec
{
    /// <summary>
    /// Base of the list view models and of the Shop &amp; Save items that views bind to.
    /// CurrentPage is the page that shows the model; it is neither stored nor serialized.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [Ignore]
        [JsonIgnore]
        public Page CurrentPage { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
