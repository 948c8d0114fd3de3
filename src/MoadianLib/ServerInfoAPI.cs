/*
 * Fetches server information with a GET. AddToken from the base class is applied to the WebClient
 * before the download.
 */
using System.Net;
using TstJWS.MoadianLib.API;

namespace TstJWS.MoadianLib
{
    class ServerInfoAPI : GetAPI
    {
        override protected string DownloadString(WebClient wc)
        {
            this.AddToken(wc);
            return wc.DownloadString(TaxAPI.API_URL + "server-information" + TaxAPI.SUFFIX);
        }
    }
}
