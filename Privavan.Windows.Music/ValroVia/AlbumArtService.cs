/*
 * Builds request URLs for the album art storage host. It replaces the base service's URL layout so
 * that the album becomes a path segment after the operation instead of a query value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Markup;

namespace Privavan.Windows.Music.ValroVia
{
    public class AlbumArtService : BaseDataService<LockerDataOperations>
    {
        protected override string BaseUrl
        {
            get { return "http://content.valrovia.com/storage/"; }
        }

        protected override object DeserializeResult(string result)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the base version, values are inserted without URL encoding, so "a b" keeps its
        /// space. The segment after the operation is whatever Remove returned for the album key.
        /// When no keys remain after the two removals, the bare base URL is returned, without
        /// operation or album.
        /// </summary>
        protected override string AppendParametersToUrl(string url, string operation, ServiceParameters parameters)
        {
            List<string> nvalues = new List<string>();
            // exclude alt output type as it is no supported
            parameters.Remove(Constants.Output);
            // the album id is the path segment, so it leaves the query
            var album = parameters.Remove(Constants.ParameterAlbum);
            foreach (var key in parameters.Keys)
            {
                nvalues.Add(string.Format("{0}={1}", key, parameters.GetParameter(key)));
            }
            if (parameters == null || !parameters.Keys.Any())
                return url;
            else
                return string.Format("{0}{1}/{2}?{3}", url, operation, album, string.Join("&", nvalues.ToArray()));
        }
    }
}
