/*
 * Holds six strings that a list item displays, raising PropertyChanged for a property only when
 * its setter receives a different value, so bound controls refresh without redundant
 * notifications. Every setter stores the new value first and then calls NotifyPropertyChanged, so
 * listeners always read the updated value.
 */
namespace Privavan.ValroVia
{
    using System.ComponentModel;

    public class ItemViewModel : INotifyPropertyChanged
    {
        private string _lineOne;
        private string _ArtistName;
        private string _DisplayMessage1;
        private string _DisplayMessage2;
        private string _lineTwo;
        private string _lineThree;

        public string LineOne
        {
            get { return _lineOne; }
            set 
            { 
                // Strings compare by value with !=, so assigning identical text, or null over
                // null, raises no event, while replacing null with an empty string does raise one.
                if (value != _lineOne)
                {
                    _lineOne = value;
                    // The name passed must match the property name exactly, or bindings on LineOne
                    // will not refresh.
                    NotifyPropertyChanged("LineOne");
                }
            }
        }

        public string ArtistName
        {
            get { return _ArtistName; }
            set
            {
                if (value != _ArtistName)
                {
                    _ArtistName = value;
                    NotifyPropertyChanged("ArtistName");
                }
            }
        }

        public string DisplayMessage1
        {
            get { return _DisplayMessage1; }
            set
            {
                if (value != _DisplayMessage1)
                {
                    _DisplayMessage1 = value;
                    NotifyPropertyChanged("DisplayMessage1");
                }
            }
        }

        public string DisplayMessage2
        {
            get { return _DisplayMessage2; }
            set
            {
                if (value != _DisplayMessage2)
                {
                    _DisplayMessage2 = value;
                    NotifyPropertyChanged("DisplayMessage2");
                }
            }
        }

        public string LineTwo
        {
            get 
            { 
                return _lineTwo; 
            }
            set 
            { 
                if (value != _lineTwo)
                {
                    _lineTwo = value;
                    NotifyPropertyChanged("LineTwo");
                }
            }
        }

        public string LineThree
        {
            get { return _lineThree; }
            set 
            { 
                if (value != _lineThree)
                {
                    _lineThree = value;
                    NotifyPropertyChanged("LineThree");
                }
            }
        }

        /// <summary>
        /// Stays null while nothing is subscribed, which NotifyPropertyChanged checks for.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Used to notify the page that a data context property changed
        private void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the change is stored silently; the event args carry only the
            // property name, not the old or new value.
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
