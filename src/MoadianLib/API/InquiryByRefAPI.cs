/*
 * Builds a GET inquiry by reference ids. The ids build up as a query string, and the request adds
 * the start and end from FrmInquiryRange and a bearer token, then logs the URL and the reply.
 */
using System;
using System.Net;
using System.Text.Json.Nodes;
using TstJWS.UI;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.API
{
    class InquiryByRefAPI : GetAPI
    {
        private string refIds;
        public string RefIds { get => refIds; set => refIds = value; }

        public InquiryByRefAPI(string refIds) {
            this.refIds = refIds;
        }

        public InquiryByRefAPI():this("") { }

        public void AddRefId(string refId) {
            // Example: starting from "", AddRefId("a") then AddRefId("b") gives
            // "referenceIds=a&referenceIds=b".
            refIds += refIds == "" ? "referenceIds=" + refId : "&referenceIds=" + refId;
        }

        protected override string DownloadString(WebClient wc)
        {
            FrmInquiryRange.GetStartEnd(out String start, out String end);
            // With no ids added, the query begins "?&start=".
            String url = API_URL + "inquiry-by-reference-id" + SUFFIX + "?" +
                this.refIds + "&start=" + start + "&end=" + end;
            DebugMng.debug(url);
            AddToken(wc);

            String resp = wc.DownloadString(url);
            DebugMng.debug(resp);
            return resp;
        }
    }
}
