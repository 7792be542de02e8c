/*
 * Builds playback URLs by placing the file key in the path and the remaining parameters in the
 * query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privavan.Windows.Music.ValroVia
{
    public class LockerPlayerService : LockerStorageService
    {
        protected override string AppendParametersToUrl(string url, string operation, ServiceParameters parameters)
        {
            var fileKey = parameters.Remove(Constants.FileKey);
            string ext = "";
            if (parameters.Keys.Contains("ext"))
            {
                ext = parameters.Remove("ext");
            }
            List<string> nvalues = new List<string>();
            foreach (var key in parameters.Keys)
            {
                nvalues.Add(string.Format("{0}={1}", key, parameters.GetParameter(key)));
            }
            if (parameters == null || !parameters.Keys.Any())
                return url;
            else
            {
                if (!string.IsNullOrEmpty(ext))
                    nvalues.Add("ext=.mp3");

                return string.Format("{0}{1}/{2}?{3}", url, operation, fileKey, string.Join("&", nvalues.ToArray()));
            }
        } 
    }
}
