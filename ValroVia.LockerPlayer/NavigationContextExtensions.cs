/*
 * Reads back an object that NavigateWithViewModels placed in the current page's query string.
 */
using System.Windows.Navigation;
using Privavan.WindowsPhone.Music;

namespace ValroVia.LockerPlayer {
    /// <summary>
    /// Extensions for navigating
    /// </summary>
    public static class NavigationContextExtensions {

        /// <summary>
        /// Derserializes any number of JSON object(s) that have been passed on the querystring.
        /// Use the NavigationServiceExtensions to serialize your objects on the other side.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context"></param>
        /// <returns>The deserialized object</returns>
        public static T GetViewModelFromQueryParameters<T>(this NavigationContext context) {
            // The whole query string goes to the serializer factory's single instance, which
            // returns the rebuilt T.
            return ViewModelSerializerFactory.Instance.DeserializeFromUrlParameter<T>(
                context.QueryString);
        }
    }
}
