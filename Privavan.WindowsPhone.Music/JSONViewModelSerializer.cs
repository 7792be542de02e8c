/*
 * Converts view models to and from JSON text with Json.NET, and wraps that JSON as a single
 * query-string pair keyed by the type's full name. The URL form serializes and then URL-encodes.
 * The reverse looks up the key, URL-decodes and deserializes. JSON that fails to parse yields a
 * fresh default-constructed instance rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music
{
    public class JSONViewModelSerializer : IViewModelSerializer
    {
        #region IViewModelSerializer Members

        public string Serialize( object instance )
        {
            Guard.IsNotNull( instance );
            return JsonConvert.SerializeObject( instance );
        }

        public T Deserialize<T>( string serializedInstance )
        {
            Guard.IsNotNull( serializedInstance );
            try
            {
                return JsonConvert.DeserializeObject<T>( serializedInstance );
            }
            catch ( Exception )
            {
                // Activator.CreateInstance<T> needs a public parameterless constructor, and
                // without one this fallback throws as well.
                return Activator.CreateInstance<T>();
            }
        }

        public object Deserialize( Type type, string serializedInstance )
        {
            Guard.IsNotNull( serializedInstance );
            try
            {
                return JsonConvert.DeserializeObject( serializedInstance, type );
            }
            catch
            {
                return Activator.CreateInstance( type );
            }
        }

        public string SerializeToUrlParameter( object instance )
        {
            Guard.IsNotNull( instance );
            var type = instance.GetType();
            // A type named A.B.Item gives the key A_B_Item, so the pair reads A_B_Item= followed
            // by the encoded JSON.
            var typeName = type.FullName.Replace( ".", "_" );
            return string.Format( "{0}={1}", typeName, HttpUtility.UrlEncode( this.Serialize( instance ) ) );
        }

        public T DeserializeFromUrlParameter<T>( IDictionary<string, string> queryStringParameters )
        {
            Guard.IsNotNull( queryStringParameters );
            var type = typeof( T );
            var typeName = type.FullName.Replace( ".", "_" );
            // A missing key returns default(T), which is null for classes. A key whose value is
            // present but cannot be parsed returns a new instance instead.
            if ( queryStringParameters.ContainsKey( typeName ) )
                return this.Deserialize<T>( HttpUtility.UrlDecode( queryStringParameters[typeName] ) );
            else
                return default( T );
        }
        #endregion
    }
}
