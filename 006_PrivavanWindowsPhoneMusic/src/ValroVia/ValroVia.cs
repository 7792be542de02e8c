/*
 * Holds closed sets of options naming item kinds, their lookup keys, locker storage actions,
 * response formats and detail levels, so callers choose from fixed values rather than typing
 * strings.
 */
using System.Windows.Threading;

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
}
