using System.Net;
using System.Text;

namespace cyvaNo.VPNClient
{
    internal static class VPNTools
    {
        /// <summary>
        /// Returns the text found at the address, or "" when it cannot be read.
        /// </summary>
        internal static string ReadUrlGet(string url)
        {
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    webClient.Encoding = Encoding.UTF8;
                    return webClient.DownloadString(url);
                }
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}
