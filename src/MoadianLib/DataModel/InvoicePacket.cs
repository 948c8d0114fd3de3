/*
 * Wraps an encrypted invoice payload with a header that carries the given GUID as its trace id.
 */
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.DataModel
{
    class InvoicePacket
    {
        public PacketHeader header { get; }
        public string payload { get; }

        public InvoicePacket(string encryptedInvoice, string aGUID)
        {
            this.header = new PacketHeader(aGUID);
            this.payload = encryptedInvoice;
        }
    }
}
