/*
 * Converts view models to and from JSON strings with Newtonsoft.Json, and packs one object into a
 * single query-string pair named after its type.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Privavan.MP3
{
	/// <summary>
	/// Summary description for JSON View Model Serializer
	/// </summary>
	public class JSONViewModelSerializer : IViewModelSerializer
	{
    public string Serialize(object instance)
    {
      Guard.IsNotNull(instance);
      return JsonConvert.SerializeObject(instance);
    }

    public T Deserialize<T>(string serializedInstance)
    {
      Guard.IsNotNull(serializedInstance);
      return JsonConvert.DeserializeObject<T>(serializedInstance);
    }

    public object Deserialize(Type type, string serializedInstance)
    {
      Guard.IsNotNull(serializedInstance);
      return JsonConvert.DeserializeObject(serializedInstance, type);
    }

    public string SerializeToUrlParameter(object instance)
    {
      Guard.IsNotNull(instance);
      
      Type instanceType = instance.GetType();
      // The key is the runtime type's full name with dots turned into underscores, e.g.
      // Privavan.MP3.ViewModel.Track gives Privavan_MP3_ViewModel_Track=<json>.
      string friendlyTypeName = instanceType.FullName.Replace(".", "_");
      return string.Format("{0}={1}", friendlyTypeName, this.Serialize(instance));
    }

    public T DeserializeFromUrlParameter<T>(IDictionary<string, string> queryStringParameters)
    {
      Guard.IsNotNull(queryStringParameters);

      Type type = typeof(T);
      // The key is built from T rather than from a runtime type, so an instance of a derived type
      // serialized above is not found under its base type; a missing key yields default(T).
      string friendlyName = type.FullName.Replace(".", "_");
      if (queryStringParameters.ContainsKey(friendlyName))
        return this.Deserialize<T>(queryStringParameters[friendlyName]);
      else
        return default(T);
    }
	}
}
