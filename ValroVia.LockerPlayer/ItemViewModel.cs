/*
 * Holds three text lines for one list item and raises PropertyChanged when any of them changes, so
 * that bound controls refresh.
 */
using System;
using System.ComponentModel;
using Privavan.WindowsPhone.Music;

namespace ValroVia.LockerPlayer {
    /// <summary>
    /// This is a simple viewmodel for an item
    /// that is used to aggregate the data needed to generate
    /// a single data item
    /// </summary>
    public class ItemViewModel : INotifyPropertyChanged {
        private string _lineOne;
        private string _lineTwo;
        private string _lineThree;

        /// <summary>
        /// This is bound by the ListBox in MainPage
        /// </summary>
        public string LineOne {
            get {
                return _lineOne;
            }
            set {
                // Only a different value is stored and announced, so setting the same string twice
                // raises no event.
                if (value != _lineOne) {
                    _lineOne = value;
                    NotifyPropertyChanged("LineOne");
                }
            }
        }

        /// <summary>
        /// This is bound by the ListBox in MainPage
        /// </summary>
        public string LineTwo {
            get {
                return _lineTwo;
            }
            set {
                if (value != _lineTwo) {
                    _lineTwo = value;
                    NotifyPropertyChanged("LineTwo");
                }
            }
        }

        /// <summary>
        /// This is bound by the ListBox in MainPage
        /// </summary>
        public string LineThree {
            get {
                return _lineThree;
            }
            set {
                if (value != _lineThree) {
                    _lineThree = value;
                    NotifyPropertyChanged("LineThree");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName) {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a call through null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler) {
                // The name passed must match the property's own name for bindings to pick up the
                // change.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
