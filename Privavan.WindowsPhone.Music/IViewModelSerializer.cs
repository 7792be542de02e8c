/*
 * Turns view models into strings and back, by type argument or by Type, and into and out of URL
 * query parameters.
 */
using System;
using System.Collections.Generic;

namespace Privavan.WindowsPhone.Music
{
    public interface IViewModelSerializer
    {
        string Serialize(object instance);
        T Deserialize<T>(string serializedInstance);
        object Deserialize(Type type, string serializedInstance);
        string SerializeToUrlParameter(object instance);
        T DeserializeFromUrlParameter<T>(IDictionary<string, string> queryStringParameters);
    }
}
