/*
 * Posts a list of invoice packets as one JSON array to the "invoice" endpoint with a bearer token,
 * and returns the raw reply bytes.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;
using TstJWS.MoadianLib.DataModel;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.API
{
    class UploadInvoicesAPI : PostAPI //classes are "internal" if not specified
    {
        private readonly List<InvoicePacket> invoicePackets;

        public UploadInvoicesAPI(List<InvoicePacket> invoicePackets) {
            this.invoicePackets = invoicePackets;
        }

        protected override byte[] UploadData(WebClient wc)
        {
            AddToken(wc);
            wc.Headers.Add("Content-Type", "application/json");
            wc.Headers.Add("Accept", "*/*");

            // The whole list goes out in one body; an empty list is sent as "[]".
            string serializedInvoicePackets = JsonSerializer.Serialize(invoicePackets);
            // The body is the UTF-8 bytes of the JSON, matching the Content-Type header set above.
            byte[] result = wc.UploadData(API_URL + "invoice" + SUFFIX, "POST", Encoding.UTF8.GetBytes(serializedInvoicePackets));
            DebugMng.debug(result);
            return result;
        }
    }
}
