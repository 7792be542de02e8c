/*
 * Playlist-operation service with a fixed base address, where every call to DeserializeResult
 * throws NotSupportedException.
 */
using System;

namespace Privavan.MP3.ValroVia
{
    public class LockerPlaylistService : BaseDataService<LockerPlaylistOperations>
    {
        protected override object DeserializeResult(string result) { throw new NotSupportedException(); }
        protected override string BaseUrl { get { return "http://ws.valrovia.com/api/v1"; } }

    }
}
