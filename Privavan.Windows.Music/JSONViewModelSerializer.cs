/*
 * Converts view model objects to and from JSON text with Json.NET, and packs them into a query
 * string pair keyed by the type's full name with dots turned into underscores.
 * SerializeToUrlParameter and DeserializeFromUrlParameter build the key the same way, so a value
 * written by one is found by the other.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Privavan.Windows.Music
{
	/// <summary>
	/// Model serializer that outputs to JSON.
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

			var instanceType = instance.GetType();

			// For a type Privavan.Windows.Music.ViewModel.Album the key becomes
			// Privavan_Windows_Music_ViewModel_Album.
			var typeName = instanceType.FullName.Replace(".", "_");

			return string.Format("{0}={1}", typeName, Serialize(instance));
		}

		public T DeserializeFromUrlParameter<T>(IDictionary<string, string> queryStringParameters)
		{
			Guard.IsNotNull(queryStringParameters);

			var type = typeof(T);

			var typeName = type.FullName.Replace(".", "_");

			if (queryStringParameters.ContainsKey(typeName))
			{
				return Deserialize<T>(queryStringParameters[typeName]);
			}

			// A missing key gives default(T), null for reference types, rather than an error.
			return default(T);
		}
	}
}
