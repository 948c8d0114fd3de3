// Stand-in for the Iranian tax service ("Moadian" API): checks the compact RS256 JWS of tokens and invoices.
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;

namespace TaxService;

static class Jws
{
    /// <summary>
    /// Returns the payload of a compact RS256 JWS whose signature verifies against the certificate of its
    /// x5c header (base64 DER, first entry). The header must carry sigT, and crit may name only sigT.
    /// Throws with the reason otherwise.
    /// </summary>
    public static JsonObject Verify(string jws)
    {
        string[] part = jws.Split('.');
        if (part.Length != 3)
            throw new FormatException("not a compact JWS");
        var header = JsonNode.Parse(Base64Url.DecodeFromChars(part[0])) as JsonObject
            ?? throw new FormatException("JWS header is not a JSON object");
        if (header["alg"]?.ToString() != "RS256")
            throw new FormatException("JWS alg must be RS256");
        if (header["sigT"] == null)
            throw new FormatException("JWS header has no sigT");
        if (header["crit"] is JsonNode crit && crit.AsArray().Any(c => c?.ToString() != "sigT"))
            throw new FormatException("JWS crit names a header this service does not know");
        if (header["x5c"] is not JsonArray x5c || x5c.Count == 0)
            throw new FormatException("JWS header has no x5c certificate");

        using X509Certificate2 cert = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(x5c[0].ToString()));
        using RSA key = cert.GetRSAPublicKey() ?? throw new FormatException("x5c certificate has no RSA key");
        if (!key.VerifyData(Encoding.ASCII.GetBytes(part[0] + "." + part[1]), Base64Url.DecodeFromChars(part[2]),
                HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
            throw new CryptographicException("JWS signature does not verify against its x5c certificate");

        return JsonNode.Parse(Base64Url.DecodeFromChars(part[1])) as JsonObject
            ?? throw new FormatException("JWS payload is not a JSON object");
    }
}
