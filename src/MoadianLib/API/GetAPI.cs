/*
 * Serves MakeRequest by handing the subclass's DownloadString, which returns the reply text, to
 * the inherited Request.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace TstJWS.MoadianLib.API
{
    abstract class GetAPI : TaxAPI
    {
        protected abstract string DownloadString(WebClient wc);

        public override JsonNode? MakeRequest()
        {
            return Request(DownloadString);
        }
    }
}
