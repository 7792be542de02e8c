namespace Privavan.WindowsPhone.Music.ValroVia
{
    /// <summary>
    /// Defines a base service class to access locker functions
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class LockerSearchDataService<T> : LockerDataService<T>
    {
    }
}
