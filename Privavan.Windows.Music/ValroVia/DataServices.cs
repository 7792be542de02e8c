/*
 * Declares the named values used to address the remote data service: operation sets grouped by
 * area, output formats, detail levels, id keys and item types, plus a generic contract that builds
 * a URI from an operation and its parameters and invokes it asynchronously.
 */
using System;

namespace Privavan.Windows.Music.ValroVia
{
    #region Operations

    public enum AlbumArtSizeOptions
    {
        xsmall,
        small,
        medium,
        large
    }

    public enum AuthenticationOperations
    {
        login,
    }

    public enum LockerDataOperations
    {
        accountData,
        lockerSearch,
        lockerFileExists,
        lockerStats,
        lockerData,
        albumartget,
    }

    public enum LockerPlaylistOperations
    {
        playlistAdd,
        playlistDelete,
        playlistEdit,
        playlistTrackAdd,
        playlistTrackDelete,
        playlistTrackReorder,
        /// <summary>
        /// Enum.ToString yields member names verbatim, so ShufflePlaylist stores "RANDOM_TRACKS" as
        /// its id.
        /// </summary>
        RANDOM_TRACKS,
        NEWEST_TRACKS,
        RECENTLY_PLAYED,
    }

    public enum LockerStorageOperations
    {
        albumArtGet,
        lockerDelete,
        lockerGet,
        lockerPut,
        lockerPlay,
    }

    #endregion

    #region Enums

    public enum OutputTypes
    {
        json,
        xml,
    }

    public enum ResultDetail
    {
        max,
        min,
    }

    public enum ServiceKeys
    {
        artist_id,
        album_id,
        track_id,
        playlist_id
    }

    public enum ServiceTypes
    {
        artist,
        album,
        track,
        playlist,
    }


    #endregion

    #region Services

    public interface IDataService<T>
    {
        Uri CreateServiceEndpoint(T operation, ServiceParameters parameters);
        /// <summary>
        /// T1 is the result type handed to the callback, separate from the operation type T.
        /// </summary>
        void InvokeAsynch<T1>(Uri uri, Action<T1> callback);
    }

    #endregion

}
