/*
 * Builds a packet header from a request trace GUID and the client id returned by
 * Pref.GetUniquClientId.
 */
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.DataModel
{
    class PacketHeader
    {
        public string requestTraceId { get; }
        public string fiscalId { get; }

        public PacketHeader(string aGUID)
        {
            this.requestTraceId = aGUID;
            this.fiscalId = Pref.GetUniquClientId();
        }
    }
}
