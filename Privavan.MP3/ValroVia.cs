namespace Privavan.MP3
{
    /// <summary>
    /// These are the end urls that must be used for all queries to these
    /// services.
    /// </summary>
    public enum ValroViaUrls
    {
        AuthenticationUrl,
        DataUrl,
        StorageUrl,
        LockerPlayUrl
    }
}

namespace Privavan.MP3.ValroVia
{
    /// <summary>
    /// Authentication operations for the ValroVia Authentication web service
    /// </summary>
    public enum AuthenticationOperations
    {
        login
    }

    public enum LockerDataOperations
    {
        accountData,
        lockerSearch,
        lockerFileExists,
        lockerStats,
        lockerData
    }

    public enum LockerPlaylistOperations
    {
        playlistAdd,
        playlistDelete,
        playlistEdit,
        playlistTrackAdd,
        playlistTrackDelete,
        playlistTrackReorder
    }

    public enum LockerStorageOperations
    {
        albumArtGet,
        lockerDelete,
        lockerGet,
        lockerPut,
        lockerPlay
    }

    

   
}
