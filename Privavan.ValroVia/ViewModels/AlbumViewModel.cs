/*
 * Declares an album view model that has only a property-change event and a no-argument
 * constructor.
 */
using System.ComponentModel;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Phone.Controls;
using Privavan.WindowsPhone.Music;

namespace Privavan.ValroVia.ViewModels
{
    public class AlbumViewModel : INotifyPropertyChanged {
        /// <summary>
        /// This is null until a handler attaches, so any code that raises it must check for null
        /// first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public AlbumViewModel() {
        }
    }
}
