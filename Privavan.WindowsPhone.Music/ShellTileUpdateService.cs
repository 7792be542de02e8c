using System.Linq;
using Microsoft.Phone.Shell;
using Privavan.WindowsPhone.Music.ValroVia;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    /// Shows the album art of the track the user played last on the application's tile.
    /// </summary>
    public class ShellTileUpdateService
    {
        /// <summary>
        /// Asks the locker's statistics for the most recently played track and, when there is one,
        /// sets the application tile's background to that track's album art.
        /// </summary>
        public void GetLatestAlbumArt()
        {
            var statService = new LockerDataService<TrackCollection>();
            var statUri = statService.CreateServiceEndpoint(LockerDataOperations.lockerStats, new LockerStatParameters
            {
                SessionId = SecurityProvider.Token.SessionID,
                User = SecurityProvider.Token.UserName,
                Count = "1"
            });

            statService.InvokeAsynch<TrackCollection>(statUri, (tracks) =>
            {
                if (tracks.Tracks.Empty())
                    return;

                var artUri = new AlbumArtService().CreateServiceEndpoint(LockerDataOperations.albumartget, new AlbumArtServiceParameters
                {
                    AlbumServiceKey = tracks.Tracks[0].AlbumId,
                    Size = AlbumArtSizeOptions.medium
                });

                ShellTile.ActiveTiles.First().Update(new StandardTileData { BackgroundImage = artUri });
            });
        }
    }
}
