/*
 * Base class for calls to the tax service. The static API_URL and SUFFIX pick the server for every
 * subclass, and SetAPIURL switches them. Request runs a send delegate on a UTF-8 WebClient, parses
 * the reply as JSON and keeps it in jsonResponse, which JsonResponse exposes afterwards. AddToken
 * adds a bearer header from TokenMng and has to run before the send.
 */
using System;
using System.Net;
using System.Text.Json.Nodes;
using TstJWS.MoadianLib.Utils;
using TstJWS.MoadianLib.SrvResponse;

namespace TstJWS.MoadianLib.API
{
    abstract class TaxAPI
    {
        private const String API_URL_LOCAL = "http://localhost/Php/TaxTst/";
        private const String SUFFIX_LOCAL = ".php";

        private const String API_URL_SANDBOX = "https://sandboxrc.tax.gov.ir/requestsmanager/api/v2/";
        private const String SUFFIX_SANDBOX = "";

        private const String API_URL_MOADIAN = "https://tp.tax.gov.ir/requestsmanager/api/v2/";
        private const String SUFFIX_MOADIAN = "";

        public const int SERVER_LOCAL = 1;
        public const int SERVER_SANDBOX = 2;
        public const int SERVER_MOADIAN = 3;

        /// <summary>
        /// Indexed by the SERVER_ constants, so index 0 is never used.
        /// </summary>
        public static String[] SERVERT_STR = { "", "L", "S", "M" };

        /// <summary>
        /// These are static, so a SetAPIURL call affects every later request from any instance.
        /// </summary>
        protected static String API_URL = API_URL_MOADIAN;
        protected static String SUFFIX = SUFFIX_MOADIAN;

        protected JsonNode?  jsonResponse;

        public abstract JsonNode? MakeRequest();

        /// <summary>
        /// Runs the request and keeps its parsed reply. An error reply of the service is shown
        /// and kept, then thrown as its text.
        /// </summary>
        protected JsonNode? Request(Func<WebClient, string> send)
        {
            try
            {
                using (WebClient wc = new WebClient { Encoding = System.Text.Encoding.UTF8 })
                {
                    jsonResponse = JsonNode.Parse(send(wc));
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                jsonResponse = MoadianErrHandler.getResponseError(ex);
                throw new ExceptionMoadian(ex.Message + "\n" + jsonResponse?.ToJsonString());
            }
            return jsonResponse;
        }

        /// <summary>
        /// Throws ExceptionNull before any successful request, or when the reply parsed to a JSON
        /// null.
        /// </summary>
        public JsonNode JsonResponse { get => jsonResponse == null ? throw new ExceptionNull() : jsonResponse; }

        protected void AddToken(WebClient wc) {
            String token = new TokenMng().getToken();
            wc.Headers.Add("Authorization", "Bearer " + token);
        }

        /// <summary>
        /// Any value other than the three constants falls back to the main server. Example:
        /// SetAPIURL(2) makes the "invoice" endpoint resolve to the sandbox base plus "invoice"
        /// with an empty suffix.
        /// </summary>
        public static void SetAPIURL(int server) {
            if (server == SERVER_MOADIAN) {
                API_URL = API_URL_MOADIAN;
                SUFFIX = SUFFIX_MOADIAN;
            } else if (server == SERVER_SANDBOX) {
                API_URL = API_URL_SANDBOX;
                SUFFIX = SUFFIX_SANDBOX;
            } else if (server == SERVER_LOCAL) {
                API_URL = API_URL_LOCAL;
                SUFFIX = SUFFIX_LOCAL;
            } else {
                API_URL = API_URL_MOADIAN;
                SUFFIX = SUFFIX_MOADIAN;
            }
        }
    }
}
