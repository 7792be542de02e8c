/*
 * Turns an album art reference into a WPF BitmapImage, either from a plain URL or from the
 * endpoint that AlbumArtService builds for an album's id and size. A missing URL, or a failure
 * while building the image from the service endpoint, gives an empty BitmapImage instead of an
 * exception.
 */
using System;
using System.Windows.Media.Imaging;
using Privavan.Windows.Music.ValroVia;
using Privavan.Windows.Music.ViewModel;

namespace Privavan.Windows.App
{
    /// <summary>
    /// Loads album art as a bitmap, from a URL or from the locker's album art service.
    /// </summary>
    public static class AlbumArtResource
    {
        public static BitmapImage Load(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                // Null or empty gives an empty image, so callers do not have to guard against a
                // Uri constructor exception.
                return new BitmapImage();
            }
            return new BitmapImage(new Uri(url));
        }

        public static BitmapImage Load(Album album, AlbumArtSizeOptions size)
        {
            var service = new AlbumArtService();
            // The album's AlbumId is the key the service uses to find the art.
            var url = service.CreateServiceEndpoint(LockerDataOperations.albumartget,
                new AlbumArtServiceParameters { AlbumServiceKey = album.AlbumId, Size = size });
            try
            {
                return new BitmapImage(url);
            }
            catch
            {
                return new BitmapImage();
            }
        }
    }
}
