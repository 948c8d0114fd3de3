/*
 * Produces a signed login token: it requests a nonce through NonceAPI, puts it with the configured
 * client id into a small JSON object, and signs that with JWSGenerator.
 */
namespace TstJWS.MoadianLib
{
    class TokenMng
    {
        public string getToken()
        {
            System.Text.Json.Nodes.JsonNode response = new NonceAPI().MakeRequest();

            string payload = "{\"nonce\":\"" + response["nonce"] + "\","
                + "\"clientId\":\"" + Utils.Pref.GetUniquClientId() + "\"}";

            return new JWSGenerator(payload).getJWS();
        }
    }
}
