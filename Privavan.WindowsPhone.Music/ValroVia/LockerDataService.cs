using System;
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ValroVia
{
    /// <summary>
    /// A service definition to access ValroVia Locker
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class LockerDataService<T> : BaseDataService<LockerDataOperations>
    {
            /// <summary>
            /// Deserializes the result returned from ValroVia into an object
            /// </summary>
            /// <param name="result">The result</param>
            /// <returns></returns>
            protected override object DeserializeResult(string result)
            {
                return string.IsNullOrEmpty(result) ? Activator.CreateInstance<T>()
                                                    : ViewModelSerializerFactory.Instance.Deserialize<T>(result);
            }

            /// <summary>
            /// Gets the base URL for the locker service
            /// </summary>
            protected override string BaseUrl
            {
                get { return "http://ws.valrovia.com/api/v1/"; }
            }
    }
}
