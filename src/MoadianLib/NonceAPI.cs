/*
 * Fetches a fresh nonce with a GET to the API base URL plus "nonce" and the suffix. No token is
 * added, because TokenMng needs this nonce to build one.
 */
using System.Net;
using TstJWS.MoadianLib.API;

namespace TstJWS.MoadianLib
{
    class NonceAPI : GetAPI
    {
        override protected string DownloadString(WebClient wc)
        {
            return wc.DownloadString(TaxAPI.API_URL + "nonce" + TaxAPI.SUFFIX);
        }
    }
}
