/*
 * Adds nothing to LockerDataService<T>; it only gives it a separate name.
 */
namespace Privavan.Windows.Music.ValroVia
{
    public class LockerSearchDataService<T> : LockerDataService<T>
    {
    } 
}
