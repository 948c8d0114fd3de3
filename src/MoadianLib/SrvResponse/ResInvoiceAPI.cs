/*
 * Holds the server's reply to an invoice submission: a timestamp and one Result per invoice with
 * its UID, packet type, reference number and data string.
 */
using System.Collections.Generic;

namespace TstJWS.MoadianLib.SrvResponse
{
    class ResInvoiceAPI
    {
        public long Timestamp { get; set; }
        public List<Result> Result { get; set; }

    }
    class Result
    {
        public string Uid { get; set; }
        public string PacketType { get; set; }
        public string ReferenceNumber { get; set; }
        public string Data { get; set; }
    }
}
