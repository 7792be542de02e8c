/*
 * Generic name/value holder whose JSON form carries only the "value" property, because Name is
 * excluded from serialization.
 */
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    public class NameValuePair<T>
    {
        [JsonIgnore()]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "value")]
        public T Value { get; set; }
    }
}
