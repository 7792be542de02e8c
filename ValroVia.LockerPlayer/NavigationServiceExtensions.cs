/*
 * Builds a relative navigation URI by serializing each given object into a URL parameter and
 * joining the parameters after the page path, then navigates to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Navigation;
using Privavan.WindowsPhone.Music;

namespace ValroVia.LockerPlayer {
    /// <summary>
    /// Extensions for the NavigationService
    /// </summary>
    public static class NavigationServiceExtensions {

        /// <summary>
        /// Allows for navigation with any number of parameters that are serialized via JSON.
        /// Use the NavigationContextExtensions to deserialize your objects on the other side.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="uri"></param>
        /// <param name="instances"></param>
        public static void NavigateWithViewModels(
            this NavigationService service,
            string uri,
            params object[] instances) {
            List<string> queryParams = new List<string>();

            // Each instance becomes one parameter, in argument order; with no instances the URI
            // ends in a bare "?".
            foreach (var instance in instances) {
                queryParams.Add(ViewModelSerializerFactory.Instance.SerializeToUrlParameter(instance));
            }

            // Parameters are joined with "&" and the URI is relative to the application, so two
            // objects give a form like "page?first&second".
            Uri finalUri =
                new Uri(uri + "?" + string.Join("&", queryParams.ToArray()), UriKind.Relative);

            service.Navigate(finalUri);
        }
    }
}
