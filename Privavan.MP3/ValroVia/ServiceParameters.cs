using System.Collections.Generic;

namespace Privavan.MP3.ValroVia
{
	/// <summary>
	/// Summary description for ServiceParameters
	/// </summary>
  public class ServiceParameters : Dictionary<string, string>
  {
	}
}
