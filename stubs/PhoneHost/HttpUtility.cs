/*
 * STUB: a stand-in for the phone's System.Net.HttpUtility (in Silverlight's System.Windows),
 * compiled only into the phone library's build here. It hands on to .NET's own HttpUtility.
 */
namespace System.Net
{
    public static class HttpUtility
    {
        public static string UrlEncode(string url)
        {
            return System.Web.HttpUtility.UrlEncode(url);
        }

        public static string UrlDecode(string url)
        {
            return System.Web.HttpUtility.UrlDecode(url);
        }
    }
}
