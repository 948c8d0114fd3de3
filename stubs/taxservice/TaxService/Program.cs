// Stand-in for the Iranian tax service ("Moadian" API) at http://localhost/Php/TaxTst/: nonce, server information, invoice upload, inquiry by reference.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace TaxService;

static class Program
{
    const string Base = "/Php/TaxTst/";
    const string PacketType = "INVOICE.V01";
    static readonly TimeSpan NonceLife = TimeSpan.FromMinutes(5);

    // The service's own key pair, made anew at each start; invoices are encrypted to its public half.
    static readonly RSA ServiceKey = RSA.Create(2048);
    static readonly string ServiceKeyId = Guid.NewGuid().ToString();

    // Everything the service remembers, in memory only, guarded by Gate.
    static readonly object Gate = new();
    static readonly Dictionary<string, DateTimeOffset> Nonces = new();          // nonce -> expiry
    static readonly Dictionary<string, Receipt> Receipts = new();               // reference number -> invoice received
    static readonly HashSet<string> Accepted = new(StringComparer.OrdinalIgnoreCase); // tax ids of SUCCESS invoices

    record Receipt(string ReferenceNumber, string Uid, string FiscalId, DateTimeOffset Time, JsonArray Errors);

    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateSlimBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        // Both 127.0.0.1 and ::1, whichever one "localhost" resolves to for the client.
        builder.WebHost.ConfigureKestrel(k => k.ListenLocalhost(80));
        var app = builder.Build();

        app.Use(async (ctx, next) =>
        {
            await next();
            Console.WriteLine($"{DateTime.UtcNow:yyyy-MM-dd'T'HH:mm:ss.fff'Z'} {ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
        });
        app.MapGet(Base + "nonce.php", Nonce);
        app.MapGet(Base + "server-information.php", ctx => WithToken(ctx, ServerInformation));
        app.MapPost(Base + "invoice.php", ctx => WithToken(ctx, Upload));
        app.MapGet(Base + "inquiry-by-reference-id.php", ctx => WithToken(ctx, Inquiry));
        app.MapFallback("{*path}", ctx => Error(ctx, 404, "NOT_FOUND", "no such service: " + ctx.Request.Path));

        Console.WriteLine($"tax service stand-in on http://localhost{Base}, key id {ServiceKeyId}");
        app.Run();
    }

    // Plain JSON text: '+' of base64 and quotes in messages are written as they are, not as \u escapes.
    static readonly JsonSerializerOptions Plain = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static long Now() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    static Task Reply(HttpContext ctx, int status, JsonNode body)
    {
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        return ctx.Response.WriteAsync(body.ToJsonString(Plain));
    }

    // Every error reply of the service: {"timestamp":ms,"errors":[{"code":..,"message":..}]}
    static Task Error(HttpContext ctx, int status, string code, string message) =>
        Reply(ctx, status, new JsonObject
        {
            ["timestamp"] = Now(),
            ["errors"] = new JsonArray(new JsonObject { ["code"] = code, ["message"] = message })
        });

    static string Str(JsonNode node, string name) =>
        node is JsonObject o && o[name] is JsonValue v && v.TryGetValue(out string s) ? s : null;

    static Task Nonce(HttpContext ctx)
    {
        string nonce = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        DateTimeOffset exp = DateTimeOffset.UtcNow + NonceLife;
        lock (Gate)
        {
            foreach (var old in Nonces.Where(n => n.Value < DateTimeOffset.UtcNow).Select(n => n.Key).ToList())
                Nonces.Remove(old);
            Nonces[nonce] = exp;
        }
        return Reply(ctx, 200, new JsonObject { ["nonce"] = nonce, ["expDate"] = exp.ToUnixTimeMilliseconds() });
    }

    // Authorization: Bearer <RS256 JWS signed by its x5c certificate, payload {"nonce","clientId"}>;
    // the nonce must be one this service issued and still remembers.
    static Task WithToken(HttpContext ctx, Func<HttpContext, Task> handler)
    {
        string auth = ctx.Request.Headers.Authorization;
        if (auth == null || !auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            return Error(ctx, 401, "TOKEN_MISSING", "an Authorization: Bearer token is required");
        JsonObject payload;
        // The token's signature is checked only against the certificate the token itself carries
        // in x5c, so any key pair passes. The real service verifies the signature against the
        // public key registered for the client.
        try { payload = Jws.Verify(auth.Substring(7).Trim()); }
        catch (Exception e) { return Error(ctx, 401, "TOKEN_INVALID", "token rejected: " + e.Message); }
        string nonce = Str(payload, "nonce");
        // Any non-empty clientId is accepted as it is. Nothing ties it to a registered taxpayer or
        // to the fiscalId of the packets sent with it.
        if (string.IsNullOrEmpty(Str(payload, "clientId")))
            return Error(ctx, 401, "TOKEN_INVALID", "token payload has no clientId");
        lock (Gate)
        {
            if (nonce == null || !Nonces.TryGetValue(nonce, out var exp) || exp < DateTimeOffset.UtcNow)
                return Error(ctx, 401, "NONCE_UNKNOWN", "token nonce is not one issued by this service, or has expired");
        }
        return handler(ctx);
    }

    static Task ServerInformation(HttpContext ctx) =>
        Reply(ctx, 200, new JsonObject
        {
            ["serverTime"] = Now(),
            ["publicKeys"] = new JsonArray(new JsonObject
            {
                ["key"] = Convert.ToBase64String(ServiceKey.ExportSubjectPublicKeyInfo()),
                ["id"] = ServiceKeyId,
                ["algorithm"] = "RSA",
                ["purpose"] = 1
            })
        });

    // Body: [{"header":{"requestTraceId","fiscalId"},"payload":"<compact JWE of the signed invoice>"}].
    // A packet that cannot be read gets referenceNumber null and the reason in data.
    static async Task Upload(HttpContext ctx)
    {
        JsonArray packets;
        try { packets = JsonNode.Parse(await new StreamReader(ctx.Request.Body).ReadToEndAsync()) as JsonArray; }
        catch (Exception) { packets = null; }
        if (packets == null)
        {
            await Error(ctx, 400, "BAD_REQUEST", "the body must be a JSON array of invoice packets");
            return;
        }

        var results = new JsonArray();
        foreach (JsonNode packet in packets)
        {
            JsonNode header = packet is JsonObject p ? p["header"] : null;
            string uid = Str(header, "requestTraceId"), reference = null, failure = null;
            try
            {
                string fiscalId = Str(header, "fiscalId") ?? throw new FormatException("header.fiscalId is missing");
                string jwe = Str(packet, "payload") ?? throw new FormatException("payload is missing");
                var jweHeader = Jose.JWT.Headers(jwe);
                if (!jweHeader.TryGetValue("kid", out object kid) || kid?.ToString() != ServiceKeyId)
                    throw new FormatException("JWE kid does not name this service's key " + ServiceKeyId);
                string jws = Jose.JWE.Decrypt(jwe, ServiceKey, Jose.JweAlgorithm.RSA_OAEP_256, Jose.JweEncryption.A256GCM).Plaintext;
                // As with the token, the invoice's signature is checked only against its own x5c
                // certificate, not against a key registered for the packet's fiscalId.
                JsonObject invoice = Jws.Verify(jws);
                lock (Gate)
                {
                    JsonArray errors = Checks.Run(invoice, fiscalId, Accepted);
                    reference = Guid.NewGuid().ToString();
                    Receipts[reference] = new Receipt(reference, uid, fiscalId, DateTimeOffset.UtcNow, errors);
                    if (errors.Count == 0)
                        Accepted.Add(Str(invoice["header"], "taxid"));
                    Console.WriteLine($"  packet {uid}: reference {reference}, {(errors.Count == 0 ? "SUCCESS" : "FAILED " + errors.ToJsonString(Plain))}");
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
                Console.WriteLine($"  packet {uid}: refused: {failure}");
            }
            results.Add(new JsonObject
            {
                ["uid"] = uid,
                ["packetType"] = PacketType,
                ["referenceNumber"] = reference,
                ["data"] = failure
            });
        }
        await Reply(ctx, 200, new JsonObject { ["timestamp"] = Now(), ["result"] = results });
    }

    // ?referenceIds=a&referenceIds=b&start=<ISO 8601>&end=<ISO 8601>: the known references received within [start, end].
    static Task Inquiry(HttpContext ctx)
    {
        if (!TryDate(ctx.Request.Query["start"], out var start) || !TryDate(ctx.Request.Query["end"], out var end))
            return Error(ctx, 400, "BAD_DATE", "start and end must be ISO 8601 date-times, e.g. 2024-05-01T00:00:00Z");
        var answer = new JsonArray();
        lock (Gate)
        {
            foreach (string id in ctx.Request.Query["referenceIds"].Distinct())
            {
                if (id == null || !Receipts.TryGetValue(id, out Receipt r) || r.Time < start || r.Time > end)
                    continue;
                bool success = r.Errors.Count == 0;
                answer.Add(new JsonObject
                {
                    ["referenceNumber"] = r.ReferenceNumber,
                    ["uid"] = r.Uid,
                    ["status"] = success ? "SUCCESS" : "FAILED",
                    ["data"] = new JsonObject
                    {
                        ["error"] = r.Errors.DeepClone(),
                        ["warning"] = new JsonArray(),
                        ["success"] = success
                    },
                    ["packetType"] = PacketType,
                    ["fiscalId"] = r.FiscalId
                });
            }
        }
        return Reply(ctx, 200, answer);
    }

    // A date without an offset is taken as UTC. An unescaped '+' of an offset arrives as a space, so that is tried too.
    static bool TryDate(string text, out DateTimeOffset value)
    {
        const DateTimeStyles style = DateTimeStyles.AssumeUniversal;
        value = default;
        return !string.IsNullOrWhiteSpace(text)
            && (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, style, out value)
                || DateTimeOffset.TryParse(text.Replace(' ', '+'), CultureInfo.InvariantCulture, style, out value));
    }
}
