/*
 * Holds the server's answer to one invoice inquiry, with a status matching one of the four
 * constants and error and warning data. Data.ToString joins every error and then every warning,
 * each followed by "/", and cuts the result to at most 255 characters.
 */
using System.Collections.Generic;

namespace TstJWS.MoadianLib.SrvResponse
{
    public class ResInquiryAPI
    {
        public const string SUCCESS = "SUCCESS";
        public const string FAILED = "FAILED";
        public const string PENDING = "PENDING";
        public const string FOUND_NOT = "FOUND_NOT";

        public string ReferenceNumber { get; set; }
        public string Uid { get; set; }
        public string Status { get; set;}

        public Data Data { get; set; }

        public string PacketType { get; set; }
        public string FiscalId {  get; set; }
    }

    public class Data
    {
        public List<Error> Error { get; set; }
        public List<Error> Warning { get; set; }
        public bool Success { get; set; }

        public override string ToString()
        {
            string str = "";
            
            foreach (Error err in this.Error)
            {
                str += err.ToString() + "/";
            }
            foreach (Error err in Warning)
            {
                str += err.ToString() + "/";
            }
            // A 300-character result keeps its first 255 characters; a shorter one is returned
            // whole.
            int len = str.Length > 255 ? 255 : str.Length;
            return str.Substring(0, len);
        }
    }
}
