/*
 * Turns failures into messages for the user. getResponseError reads the body of an HTTP error
 * response, shows it in a dialog and parses it as JSON. AnalyseError maps known exception messages
 * to Persian explanations and otherwise returns the message unchanged.
 */
using System;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace TstJWS.MoadianLib
{
    class MoadianErrHandler
    {
        public static JsonNode getResponseError(WebException webException)
        {
            // Read the response
            string responseErrorJson;
            // Needs the exception to carry a response. Disposing the reader also closes the
            // response stream.
            using (StreamReader reader = new StreamReader(webException.Response.GetResponseStream()))
                responseErrorJson = reader.ReadToEnd();
            new UI.FrmDialog("web exception:\n" + responseErrorJson).ShowDialog();
            // The dialog appears before parsing, so a body that is not JSON is still shown before
            // JsonException is thrown.
            return JsonSerializer.Deserialize<JsonNode>(responseErrorJson);
        }

        public static string AnalyseError(Exception ex)
        {
            string message = ex?.Message;
            if (message == null)
            {
                return "NULL";
            }

            // Both substrings must match: a duplicate-key error on the return-invoice table. Other
            // primary-key violations fall through.
            if (message.Contains("Violation of PRIMARY KEY constraint") && message.Contains("TaxReturnInvoice"))
            {
                return "قبلا برای این فاکتور مرجوعی، فاکتور فروش مرجع انتخاب شده است.\nابتدا فاکتور فروش مرجع را لغو نمایید.";
            }
            // Lower-casing makes the match case-insensitive, and the original message is kept
            // after the hint.
            if (message.ToLower().Contains("server unavailable"))
            {
                return "لطفااتصال به اینترنت را بررسی نمایید.\n" + message;
            }

            return message;
        }
    }
}
