namespace TstJWS.MoadianLib.SrvResponse
{
    /// <summary>
    /// One error or warning item of an inquiry reply.
    /// </summary>
    public class Error
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return Code + ": " + Message;
        }
    }
}
