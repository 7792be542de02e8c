using System.Collections.Generic;

namespace Privavan.WindowsPhone.Music.ValroVia
{
    /// <summary>
    /// Defines the service to fetch Album artwork
    /// </summary>
    /// <remarks>
    /// A valrovia service key is required this may be obtained
    /// from the Metadata service.
    /// </remarks>
    public class AlbumArtService : BaseDataService<LockerDataOperations>
    {
        /// <summary>
        /// Gets the base URL for the Metadata service
        /// </summary>
        protected override string BaseUrl
        {
            get { return "http://content.valrovia.com/storage/"; }
        }

        /// <summary>
        /// Appends the parameters to URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        protected override string AppendParametersToUrl(string url, string operation, ServiceParameters parameters)
        {
            if (parameters == null)
                return url;

            var builder = new List<string>();

            parameters.Remove(Constants.Output);
            // the album id is the path segment, so it leaves the query
            var album = parameters.Remove(Constants.ParameterAlbum);

            foreach (var key in parameters.Keys)
            {
                builder.Add(string.Format("{0}={1}",key,parameters.GetParameter(key)));
            }
          
            return url + operation + "/" + album + "?" + string.Join("&", builder.ToArray());
        }

    }
}
