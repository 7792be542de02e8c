/*
 * Points the shared base data service, typed by LockerPlaylistOperations, at one fixed API base
 * address.
 */
namespace Privavan.WindowsPhone.Music.ValroVia
{
    public class LockerPlaylistService : BaseDataService<LockerPlaylistOperations>
    {
        #region Overrides of BaseDataService<LockerPlaylistOperations>

        protected override string BaseUrl
        {
            get { return "http://ws.valrovia.com/api/v1"; }
        }

        #endregion
    }
}
