// Stand-in for the Iranian tax service ("Moadian" API): the checks it makes on a received invoice.
using System.Text;
using System.Text.Json.Nodes;

namespace TaxService;

/// <summary>
/// Run checks only a few things: the tax id with its Verhoeff digit, the line and header sums, and,
/// for ins 2, 3 and 4, that irtaxid is in the caller's accepted set. The real service checks many
/// more fields and rules, so an invoice that passes here can still be refused there.
/// </summary>
static class Checks
{
    /// <summary>
    /// The error items {"code","message","type":"ERROR"} of an invoice {"header":{..},"body":[..]}:
    /// its tax id, its totals against its lines, and for ins 2, 3 and 4 its irtaxid among the accepted tax ids.
    /// </summary>
    public static JsonArray Run(JsonObject invoice, string fiscalId, ISet<string> accepted)
    {
        var errors = new JsonArray();
        void Error(string code, string message) =>
            errors.Add(new JsonObject { ["code"] = code, ["message"] = message, ["type"] = "ERROR" });

        if (invoice["header"] is not JsonObject h)
        {
            Error("HEADER_MISSING", "the invoice has no header");
            return errors;
        }
        string taxid = h["taxid"]?.ToString();
        string why = TaxIdProblem(taxid, fiscalId);
        if (why != null)
            Error("TAXID_INVALID", why);

        int ins = h["ins"] is JsonValue v && v.TryGetValue(out int i) ? i : 0;
        string irtaxid = h["irtaxid"]?.ToString();
        if (ins is 2 or 3 or 4 && (irtaxid == null || !accepted.Contains(irtaxid)))
            Error("IRTAXID_UNKNOWN", $"irtaxid {irtaxid ?? "(missing)"} is not the tax id of an accepted invoice");

        if (invoice["body"] is JsonArray body && body.Count > 0)
        {
            decimal prdis = 0, adis = 0, vam = 0;
            int n = 0;
            foreach (JsonNode line in body)
            {
                n++;
                decimal lPrdis = Num(line, "prdis") ?? 0, lAdis = Num(line, "adis") ?? 0, lVam = Num(line, "vam") ?? 0;
                void Line(string what, decimal? got, decimal want)
                {
                    if (got != want)
                        Error("LINE_MISMATCH", $"line {n}: {what} is {got?.ToString() ?? "missing"}, expected {want}");
                }
                Line("prdis (am*fee)", Num(line, "prdis"), (Num(line, "am") ?? 0) * (Num(line, "fee") ?? 0));
                Line("adis (prdis-dis)", Num(line, "adis"), lPrdis - (Num(line, "dis") ?? 0));
                Line("tsstam (adis+vam)", Num(line, "tsstam"), lAdis + lVam);
                prdis += lPrdis;
                adis += lAdis;
                vam += lVam;
            }
            void Total(string what, decimal? got, decimal want)
            {
                if (got != want)
                    Error("TOTAL_MISMATCH", $"{what} is {got?.ToString() ?? "missing"}, expected {want}");
            }
            Total("tprdis (sum of prdis)", Num(h, "tprdis"), prdis);
            Total("tadis (sum of adis)", Num(h, "tadis"), adis);
            Total("tvam (sum of vam)", Num(h, "tvam"), vam);
            Total("tbill (tadis+tvam+todam)", Num(h, "tbill"),
                (Num(h, "tadis") ?? adis) + (Num(h, "tvam") ?? vam) + (Num(h, "todam") ?? 0));
        }
        return errors;
    }

    static decimal? Num(JsonNode node, string name) =>
        node is JsonObject o && o[name] is JsonValue v && v.TryGetValue(out decimal d) ? d : null;

    /// <summary>
    /// Null when taxid is fiscalId + 5 hex digits (days since the Unix epoch) + 10 hex digits (serial) + a
    /// Verhoeff check digit over fiscalId (non-digits as their char codes) + day (6 digits) + serial (12 digits).
    /// </summary>
    public static string TaxIdProblem(string taxid, string fiscalId)
    {
        if (string.IsNullOrEmpty(taxid))
            return "the invoice has no taxid";
        if (!taxid.StartsWith(fiscalId, StringComparison.OrdinalIgnoreCase))
            return $"taxid {taxid} does not start with the fiscalId {fiscalId}";
        string rest = taxid.Substring(fiscalId.Length);
        if (rest.Length != 16 || !rest[..15].All(char.IsAsciiHexDigit) || !char.IsAsciiDigit(rest[15]))
            return $"taxid {taxid} is not fiscalId + 5 hex digits of day + 10 hex digits of serial + a check digit";

        var number = new StringBuilder();
        foreach (char c in fiscalId)
            number.Append(char.IsAsciiDigit(c) ? c.ToString() : ((int)c).ToString());
        number.Append(Convert.ToInt64(rest[..5], 16).ToString().PadLeft(6, '0'));
        number.Append(Convert.ToInt64(rest.Substring(5, 10), 16).ToString().PadLeft(12, '0'));
        int expected = Verhoeff.CheckDigit(number.ToString());
        return rest[15] - '0' == expected ? null : $"taxid {taxid} has check digit {rest[15]}, expected {expected}";
    }
}

/// <summary>
/// The Verhoeff check digit, from the dihedral group D5: 0-4 are rotations, 5-9 reflections.
/// </summary>
static class Verhoeff
{
    static int Mul(int j, int k) =>
        j < 5 ? (k < 5 ? (j + k) % 5 : 5 + (j + k) % 5)
              : (k < 5 ? 5 + (j - k + 5) % 5 : (j - k + 5) % 5);

    static readonly int[] P1 = { 1, 5, 7, 6, 2, 8, 3, 0, 9, 4 };

    // The permutation P1 applied 'times' times.
    static int Perm(int times, int digit)
    {
        for (int t = 0; t < times; t++)
            digit = P1[digit];
        return digit;
    }

    static int Inverse(int j) => j < 5 ? (5 - j) % 5 : j;

    public static int CheckDigit(string digits)
    {
        int c = 0;
        for (int i = 0; i < digits.Length; i++)
            c = Mul(c, Perm((i + 1) % 8, digits[digits.Length - 1 - i] - '0'));
        return Inverse(c);
    }
}
