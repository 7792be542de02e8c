/*
 * Storage service variant that puts the file key into the address path rather than into the query
 * string.
 */
using System.Linq;
using System.Collections.Generic;

namespace Privavan.MP3.ValroVia
{
	/// <summary>
	/// Summary description for LockerPlayerService
	/// </summary>
	public class LockerPlayerService : LockerStorageService
	{
    protected override string AppendParametersToUrl(string url, string operation, Dictionary<string, string> parameters)
    {
      // A missing fileKey throws KeyNotFoundException; fileKey and ext are removed from the
      // caller's dictionary, which stays changed afterwards.
      string fileKey = parameters["fileKey"];
      parameters.Remove("fileKey");

      string ext = "";
      if (parameters.ContainsKey("ext"))
      {
        ext = parameters["ext"];
        parameters.Remove("ext");
      }
      

      List<string> formattedParameters = new List<string>();
      foreach (string key in parameters.Keys)
        formattedParameters.Add(string.Format("{0}={1}", key, parameters[key]));

      // Any non-empty ext becomes the fixed .mp3 and is added last: operation op, key abc and
      // {token=x, ext=y} give base + op/abc?token=x&ext=.mp3.
      if (!string.IsNullOrEmpty(ext))
        formattedParameters.Add("ext=.mp3");

      bool hasParameters = formattedParameters.Count > 0;
      if (!hasParameters)
        return url + operation + "/" + fileKey;

      return url + operation + "/" + fileKey + "?" + string.Join("&", formattedParameters.ToArray());
    }
	}
}
