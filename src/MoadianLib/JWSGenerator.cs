using JWT.Algorithms;
using JWT.Builder;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;

namespace TstJWS.MoadianLib
{
    /// <summary>
    /// Produces an RS256 JWS over a JSON payload using the configured key and certificate.
    /// </summary>
    class JWSGenerator
    {
        string payload; // رشته جی سان در ورودی قرار می گیرد

        public JWSGenerator(string payload)
        {
            this.payload = payload;
        }

        // این جا روش دیجیتال سین تیشر، در کتابخانه جی تونت خود آن محقق می شود
        public string getJWS()
        {
            //  این جا خوانده می شود سرت فیکیک اصلی
            CryptoKeyMng.getInstance().getKeys(out RSA myRsaPublicKey, out RSA myRsaPrivateKey, out X509Certificate certificate);

            // The payload is parsed as JSON first, so it must be valid JSON or this throws. x5c
            // carries the base64 DER certificate.
            return JwtBuilder.Create()
                .WithAlgorithm(new RS256Algorithm(myRsaPublicKey, myRsaPrivateKey))
                .AddHeader(HeaderName.X5c, new[] { Convert.ToBase64String(certificate.GetRawCertData()) })
                .AddHeader("sigT", DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture))
                .AddHeader("crit", new[] { "sigT" })
                .Encode(JsonSerializer.Deserialize<System.Text.Json.Nodes.JsonNode>(payload));
        }
    }
}
