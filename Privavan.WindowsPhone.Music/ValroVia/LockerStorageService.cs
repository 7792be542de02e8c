/*
 * LockerStorageService sets the storage base URL and refuses to deserialize responses.
 * LockerPlayerService builds path-style URLs by moving the file key and the "ext" value out of the
 * query string and into the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.WindowsPhone.Music.ValroVia
{
    public class LockerStorageService : BaseDataService<LockerStorageOperations>
    {        
        protected override object DeserializeResult(string result)
        {
            throw new NotSupportedException();
        }        

        protected override string BaseUrl
        {
            get { return "http://content.valrovia.com/storage/"; }
        }
    }

    public class LockerPlayerService : LockerStorageService
    {
        protected override string AppendParametersToUrl(string url, string operation, ServiceParameters parameters)
        {
            // Remove changes the caller's parameters object, so the file key and "ext" are left
            // out of the query string; a second URL built from the same object no longer has them.
            string fileKey = parameters.Remove(Constants.FileKey);
            string fileName = "";
            if (parameters.Keys.Contains("ext"))
            {                
                fileName = parameters.Remove("ext");
            }

            List<string> parameterList = new List<string>();

            foreach (string key in parameters.Keys)
            {
                parameterList.Add(
                    String.Format(
                        "{0}={1}",
                        key,
                        parameters.GetParameter(key))
                );
            }
            
            // If no parameters remain after the removals, the bare url is returned without the
            // operation or file key.
            if (parameters == null || !parameters.Keys.Any())
                return url;
            else
            {
                // Example: url U, operation "play", file key "k", ext "song" and remaining pairs
                // a=1 and b=2 give U + "play/k/song?a=1&b=2"; values are inserted exactly as
                // stored.
                if (!String.IsNullOrEmpty(fileName))
                    return url + operation + "/" + fileKey + "/" + fileName + "?" + String.Join("&", parameterList.ToArray());
                else
                    return url + operation + "/" + fileKey + "?" + String.Join("&", parameterList.ToArray());
            }

        }
    }
}
