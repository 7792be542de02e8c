/*
 * Ties playlist operations to the data service base and supplies a fixed HTTPS API base URL.
 */
using System;

namespace Privavan.Windows.Music.ValroVia
{
    public class LockerPlaylistService : BaseDataService<LockerPlaylistOperations>
    {
        protected override object DeserializeResult(string result)
        {
            throw new NotImplementedException();
        }

        protected override string BaseUrl
        {
            get { return "https://ws.valrovia.com/api/v1"; }
        }
    }
}
