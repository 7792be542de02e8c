/*
 * Deserializes an authentication response through Newtonsoft: status code, session ID, user name,
 * password and any error message.
 */
using Newtonsoft.Json;

namespace Privavan.WindowsPhone.Music.ViewModel
{
    [JsonObject]
    public class AuthenticationToken
    {
        /// <summary>
        /// Not nullable, so a missing status reads as zero.
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }
        [JsonProperty("session_ID")]
        public string SessionID { get; set; }
        [JsonProperty("userName")]
        public string UserName { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
    }
}
