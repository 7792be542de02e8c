/*
 * Builds a request URL per operation, then fetches it into a callback.
 */
using System;

namespace Privavan.WindowsPhone.Music.ValroVia
{
    public interface IDataService<T>
    {
        Uri CreateServiceEndpoint(T operation, ServiceParameters parameters);
        void InvokeAsynch<T1>(Uri uri, Action<T1> callback);
    }
}
