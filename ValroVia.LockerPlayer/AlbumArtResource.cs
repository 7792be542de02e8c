/*
 * Makes BitmapImages for album art, either from a URL string or from an album's id through
 * AlbumArtService's endpoint.
 */
using System;
using System.Windows.Media.Imaging;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;

namespace ValroVia.LockerPlayer
{
    public static class AlbumArtResource
    {
        public static BitmapImage Load(String url)
        {
            // A null or empty URL gives a blank bitmap, where the Uri constructor would throw.
            if (String.IsNullOrEmpty(url))
            {
                return new BitmapImage();
            }
            else
            {
                var bitmap = new BitmapImage();
                // Uri(string) needs an absolute URL; a relative one throws UriFormatException.
                bitmap.UriSource = new Uri(url);
                return bitmap;
            }
        }

        /// <summary>
        /// Defaults to large art; a null album throws before the endpoint is built.
        /// </summary>
        public static BitmapImage Load(Album album, AlbumArtSizeOptions size = AlbumArtSizeOptions.large)
        {
            var service = new AlbumArtService();
            var url = service.CreateServiceEndpoint(LockerDataOperations.albumartget,
               new AlbumArtServiceParameters { AlbumServiceKey = album.AlbumId, Size = size });
            try
            {
                return new BitmapImage { UriSource = url };
            }
            catch
            {
                return new BitmapImage();
            }
        }
    }
}
