/*
 * Serves MakeRequest by handing the inherited Request a callback that decodes the reply bytes from
 * the subclass's UploadData as UTF-8 text.
 */
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace TstJWS.MoadianLib.API
{
    abstract class PostAPI : TaxAPI
    {
        protected abstract byte[] UploadData(WebClient wc);

        public override JsonNode? MakeRequest()
        {
            return Request(wc => Encoding.UTF8.GetString(UploadData(wc)));
        }
    }
}
