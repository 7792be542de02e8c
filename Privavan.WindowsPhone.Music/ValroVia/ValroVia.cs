/*
 * Holds closed sets of options naming item kinds, their lookup keys, locker storage actions,
 * response formats and detail levels, so callers choose from fixed values rather than typing
 * strings.
 */

namespace Privavan.WindowsPhone.Music.ValroVia
{
    //================================================================================
    /// <summary>
    /// This class defines the service keys that will be used for drilldowns of objects.
    /// For instance, for an Album object, its key is album_id.
    /// This class was implemented as a strong way to define which one to use rather
    /// than simply using a string.  Using straight strings was considered likely to create
    /// a higher chance for error.
    /// </summary>
    public enum ServiceKeys
    {
        /// <summary>
        /// Calling ToString() on a member gives its exact name, e.g. album_id gives "album_id", so
        /// renaming a member changes that text.
        /// </summary>
        artist_id,
        album_id,
        track_id,
        playlist_id
    }
    //================================================================================
    /// <summary>
    /// This enumeration is used to define the possible service types for Get and Drilldown operations.
    /// </summary>
    public enum ServiceTypes
    {
        artist,
        album,
        track,
        playlist,
        video
    }
    //================================================================================
    /// <summary>
    /// This enumeration is used specify which type of locker storage operation to perform.
    /// </summary>
    public enum LockerStorageOperations
    {
        /// <summary>
        /// The explicit numbers fix each operation's integer value, so reordering these members
        /// leaves casts to or from int unchanged.
        /// </summary>
        albumArtGet = 0,
        lockerDelete = 1 ,
        lockerGet = 2,
        lockerPut = 3,
        lockerPlay = 4
    }
    //================================================================================
    /// <summary>
    /// This enumeration is used to define the possible output types.
    /// </summary>
    public enum OutputTypes
    {
        /// <summary>
        /// An unset OutputTypes field defaults to json, since json is value zero.
        /// </summary>
        json,
        xml
    }
    //================================================================================
    /// <summary>
    /// This enumeration is used to specify the level of detail in results.
    /// </summary>
    public enum ResultDetail
    {
        /// <summary>
        /// Likewise max is value zero and so the default level of detail.
        /// </summary>
        max,
        min
    }
    //================================================================================
    /// <summary>
    /// The authentication service's operations.
    /// </summary>
    public enum AuthenticationOperations
    {
        login
    }
    //================================================================================
    /// <summary>
    /// The locker service's operations; the name is the last segment of the service's path.
    /// </summary>
    public enum LockerDataOperations
    {
        lockerSearch,
        lockerStats,
        lockerData,
        albumartget
    }
    //================================================================================
    /// <summary>
    /// Playlist operations, and the service's own playlists such as RANDOM_TRACKS.
    /// </summary>
    public enum LockerPlaylistOperations
    {
        RANDOM_TRACKS
    }
    //================================================================================
    /// <summary>
    /// The album art sizes the service takes.
    /// </summary>
    public enum AlbumArtSizeOptions
    {
        xsmall,
        small,
        medium,
        large
    }
    //================================================================================
    /// <summary>
    /// The bit rates a track is streamed at, in bits per second.
    /// </summary>
    public enum Bitrate
    {
        BitRate96 = 96000
    }
}
