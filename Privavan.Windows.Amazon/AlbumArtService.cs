using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Privavan.Windows.Amazon
{
    /// <summary>
    /// The small and large image URLs of an album; both are empty when none was found.
    /// </summary>
    public class AlbumArtLocation
    {
        public string SmallUrl { get; set; }
        public string LargeUrl { get; set; }
    }

    /// <summary>
    /// Looks up album art with a signed Amazon item search.
    /// </summary>
    public static class AlbumArtService
    {
        private const string BaseUrl = "http://webservices.amazon.com/onca/xml";

        /// <summary>
        /// Returns the image URLs of the first Music item whose title and artist match, or empty
        /// URLs when there is no such item, no key or no answer.
        /// </summary>
        public static AlbumArtLocation Locate(AmazonCredentials credentials, string albumTitle, string artistName)
        {
            var location = new AlbumArtLocation { SmallUrl = string.Empty, LargeUrl = string.Empty };
            if (string.IsNullOrEmpty(credentials.AccessKey) || string.IsNullOrEmpty(credentials.SecretKey))
                return location;

            var parameters = new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "Service", "AWSECommerceService" },
                { "Operation", "ItemSearch" },
                { "SearchIndex", "Music" },
                { "Title", albumTitle ?? string.Empty },
                { "Artist", artistName ?? string.Empty },
                { "ResponseGroup", "Images" },
                { "AWSAccessKeyId", credentials.AccessKey },
                { "AssociateTag", credentials.AssociateTag ?? string.Empty },
                { "Timestamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ") },
                { "Version", "2011-08-01" }
            };

            try
            {
                var response = XDocument.Parse(new WebClient().DownloadString(SignedUrl(parameters, credentials.SecretKey)));
                var item = response.Descendants().FirstOrDefault(e => e.Name.LocalName == "Item");
                if (item != null)
                {
                    location.SmallUrl = ImageUrl(item, "SmallImage");
                    location.LargeUrl = ImageUrl(item, "LargeImage");
                }
            }
            catch (WebException)
            {
            }

            return location;
        }

        private static Uri SignedUrl(SortedDictionary<string, string> parameters, string secretKey)
        {
            // "serviceHost" points the search at another scheme, host and port, as it does the locker
            var serviceHost = ConfigurationManager.AppSettings["serviceHost"];
            var endpoint = new Uri(BaseUrl);
            if (!string.IsNullOrEmpty(serviceHost))
                endpoint = new Uri(new Uri(serviceHost), endpoint.AbsolutePath);

            var query = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)).ToArray());
            var toSign = "GET\n" + endpoint.Authority.ToLowerInvariant() + "\n" + endpoint.AbsolutePath + "\n" + query;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
            {
                var signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
                return new Uri(endpoint + "?" + query + "&Signature=" + Uri.EscapeDataString(signature));
            }
        }

        private static string ImageUrl(XElement item, string image)
        {
            var url = item.Elements().Where(e => e.Name.LocalName == image)
                .Elements().FirstOrDefault(e => e.Name.LocalName == "URL");
            return url == null ? string.Empty : url.Value;
        }
    }
}
