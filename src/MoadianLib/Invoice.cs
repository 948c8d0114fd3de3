/*
 * Builds a tax invoice from an ISrvAdap data source and turns it into an encrypted token for the
 * tax service. The constructor derives the invoice's tax id through TaxIdProvider, and for any
 * context other than new also the tax id of the invoice it refers to. It then fills an
 * Invoiceheader whose populated fields depend on the context and bill type, and copies the body
 * and payment lists unless the invoice is a cancellation. EncryptInvoice serializes the object to
 * JSON, signs it as a JWS through JWSGenerator, and wraps that in a compact JWE for the server's
 * RSA public key. The public property names header, body and payments become the JSON keys.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using TstJWS.MoadianLib.SrvDataModel;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib
{
    class Invoice
    {
        /// <summary>
        /// Context codes are stored in the header's ins field. Any value other than CONTEXT_NEW
        /// makes the constructor compute irtaxid. CONTEXT_CANCEL produces a reduced header and
        /// leaves body and payments unset.
        /// </summary>
        public const int CONTEXT_NEW = 1;
        public const int CONTEXT_EDIT = 2;
        public const int CONTEXT_CANCEL = 3;
        public const int CONTEXT_RETURN = 4;

        /// <summary>
        /// These values are compared against adap.BillType(). Only 1 and 2 build a header; 0, 3 or
        /// any other value throws ExceptionMoadian unless the context is cancel. BILL_TYPE_DESC is
        /// indexed by these same values.
        /// </summary>
        public const int BILL_TYPE_UNDEF = 0;
        public const int BILL_TYPE_1 = 1; // کالا و خدمات و ارزش افزوده
        public const int BILL_TYPE_2 = 2; // کالا و خدمات بدون ارزش افزوده
        public const int BILL_TYPE_3 = 3;

        /// <summary>
        /// Sent as inp in every header except a cancellation header.
        /// </summary>
        public const int BILL_PATTERN = 1;

        public const int PAY_ALL_CASH = 1;
        public const int PAY_ALL_DEBIT = 2;
        public const int PAY_CASH_DEBIT = 3;

        /// <summary>
        /// With this constructor header, body and payments stay null, so serialization writes none
        /// of them.
        /// </summary>
        public Invoice()
        {
        }
        /// <summary>
        /// Order matters: the tax ids are generated first, so a missing client id in settings
        /// raises its error before the bill type is checked.
        /// </summary>
        public Invoice(ISrvAdap adap)
        {
            TaxIdProvider provider = new TaxIdProvider(new VerhoeffAlgorithm());
            DateTime serDate = adap.InvoiceDate();
            // The tax id comes from the configured client id, the invoice serial and the invoice
            // date. Pref.GetUniquClientId throws ExceptionMoadian when no client id is set.
            string taxId = provider.GenerateTaxId(Pref.GetUniquClientId(), adap.Serial(), serDate);

            int context = adap.GetContext();
            string irTaxId = null;
            // Edit, cancel and return invoices point at an earlier invoice. Its tax id is rebuilt
            // from RefSerial and RefInvoiceDate with the same client id. For a new invoice irtaxid
            // stays null and is dropped from the JSON.
            if (context != CONTEXT_NEW)
            {
                irTaxId = provider.GenerateTaxId(Pref.GetUniquClientId(), adap.RefSerial(), adap.RefInvoiceDate());
            }

            // The cancel case is checked before the bill type, so a cancellation goes through even
            // when the bill type is undefined. Only taxid, irtaxid, indatim, ins and tins carry
            // values; the null arguments are omitted when serialized. indatim is milliseconds
            // since the Unix epoch, taking the offset from serDate's Kind.
            if (adap.GetContext() == CONTEXT_CANCEL)
            {
                // برای تمام بودن هدر، نمونه خالی از او می سازیم
                header = new Invoiceheader(taxid: taxId,
                    irtaxid: irTaxId,
                    indatim: new DateTimeOffset(serDate).ToUnixTimeMilliseconds(),
                    inty: null,
                    inp: null,
                    ins: context,
                    tins: Pref.GetSellerEconomicCode(),
                    tprdis: null,
                    tadis: null,
                    tvam: null,
                    todam: null,
                    tbill: null,
                    tob: null,
                    bid: null,
                    tinb: null,
                    setm: null,
                    cap: null,
                    insp: null
                    );
            }
            else if (adap.BillType() == BILL_TYPE_2)
            {
                // Type 2 sends totals only: buyer, settlement and cash/debit fields are null and
                // so absent from the JSON.
                header = new Invoiceheader(taxid: taxId,
                    irtaxid: irTaxId,
                    indatim: new DateTimeOffset(serDate).ToUnixTimeMilliseconds(),
                    inty: adap.BillType(),
                    inp: Invoice.BILL_PATTERN,
                    ins: context,
                    tins: Pref.GetSellerEconomicCode(),
                    tprdis: adap.TotalBeforeDiscount(),
                    tadis: adap.TotalAfterDiscount(),
                    tvam: adap.VATTotal(),
                    todam: adap.OtherAdditions(),
                    tbill: adap.FinalTotal(),
                    tob: null,
                    bid: null,
                    tinb: null,
                    setm: null,
                    cap: null,
                    insp: null
                    );
            }
            else if (adap.BillType() == BILL_TYPE_1)
            {
                // Type 1 adds the buyer type, the buyer's national and economic codes, the payment
                // type, and the cash and debit amounts on top of the type 2 totals.
                header = new Invoiceheader(
                    taxid: taxId,
                    irtaxid: irTaxId,
                    indatim: new DateTimeOffset(serDate).ToUnixTimeMilliseconds(),
                    inty: adap.BillType(),
                    inp: Invoice.BILL_PATTERN,
                    ins: context,
                    tins: Pref.GetSellerEconomicCode(),
                    tprdis: adap.TotalBeforeDiscount(),
                    tadis: adap.TotalAfterDiscount(),
                    tvam: adap.VATTotal(),
                    todam: adap.OtherAdditions(),
                    tbill: adap.FinalTotal(),
                    tob: adap.BuyerType(),
                    bid: adap.BuyerNationalCode(),
                    tinb: adap.BuyerEconomicCode(),
                    setm: adap.PaymentType(),
                    cap: adap.CashAmount(),
                    insp: adap.DebitAmout()
                    );
            }
            else
            {
                // The error message ends with the invoice serial on its own line, so the failing
                // invoice can be identified.
                throw new ExceptionMoadian("نوع صورتحساب تعیین نشده است" + string.Format("\nسریال فاکتور: {0}", adap.Serial()));
            }

            // For a cancellation body and payments remain null and are left out of the payload.
            if (adap.GetContext() != CONTEXT_CANCEL)
            {
                body = adap.Body();
                payments = adap.Payments();
            }
        }

        public Invoiceheader header { get; set; }
        public List<InvoiceBody> body { get; set; }
        public List<InvoicePayment> payments { get; set; }

        // این جا مدل رشته متنی صورتحساب محاسبه می شود
        public string EncryptInvoice(string srvKey, string srvKeyId)
        {
            // Indentation follows the debug flag, so logged JSON is readable only while debugging.
            JsonSerializerOptions option = new JsonSerializerOptions
            {
                // نلها در خروجی نمایش داده نشوند
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                WriteIndented = Pref.DoDebug()
            };

            // Serializes the public properties header, body and payments under their exact names.
            // The public constants and the static array are not properties, so they are not
            // written.
            string invStr = JsonSerializer.Serialize(this, option);


            // The JSON is always appended to the log; it is shown in a dialog only when debug mode
            // is on.
            DebugMng.debug(invStr);

            // The JSON is signed with the locally configured key and certificate before
            // encryption, so the JWE carries a JWS as its payload.
            string jws = new JWSGenerator(invStr).getJWS();

            // srvKey must be a Base64 DER public key. BouncyCastle parses it, and the cast to
            // RsaKeyParameters throws InvalidCastException for any key that is not RSA.
            RSAParameters srvRsaKeyParam = Org.BouncyCastle.Security.DotNetUtilities.ToRSAParameters((Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters)Org.BouncyCastle.Security.PublicKeyFactory.CreateKey(Org.BouncyCastle.Utilities.Encoders.Base64.Decode(srvKey)));

            RSA srvCryptoServiceProvider = RSA.Create();
            srvCryptoServiceProvider.ImportParameters(srvRsaKeyParam);

            // The server's key id goes into the JWE header as kid.
            Dictionary<string, object> selectKey = new Dictionary<string, object>();
            selectKey.Add("kid", srvKeyId);

            // The content key is wrapped with RSA-OAEP-256 under the server key.
            Jose.JweRecipient recipient = new Jose.JweRecipient(Jose.JweAlgorithm.RSA_OAEP_256, srvCryptoServiceProvider, selectKey);

            // Content is encrypted with A256GCM and no extra headers are passed. Compact
            // serialization yields a single dot-separated string.
            return Jose.JWE.Encrypt(jws, new Jose.JweRecipient[] { recipient }, Jose.JweEncryption.A256GCM, null, Jose.SerializationMode.Compact);
        }

        /// <summary>
        /// Indexed by bill type, so index 0 is the undefined or settings-based entry and indexes
        /// 1–3 match BILL_TYPE_1..3.
        /// </summary>
        public static readonly string[] BILL_TYPE_DESC = new string[] {
                "طبق تنظیمات",
                "نوع 1",
                "نوع 2",
                "نوع 3"};
    }

    /// <summary>
    /// A single line item. The constructor sets every property, and the property names are the JSON
    /// keys sent in the body array.
    /// </summary>
    class InvoiceBody
    {
        public string sstid { get; set; }
        public decimal am { get; set; }
        public decimal fee { get; set; }
        public decimal prdis { get; set; }
        public decimal dis { get; set; }
        public decimal adis { get; set; }
        public decimal vra { get; set; }
        public decimal vam { get; set; }
        public decimal tsstam { get; set; }

        public InvoiceBody(string sstid, decimal am, decimal fee, decimal prdis, decimal dis, decimal adis, decimal vra, decimal vam, decimal tsstam)
        {
            this.sstid = sstid;
            this.am = am;
            this.fee = fee;
            this.prdis = prdis;
            this.dis = dis;
            this.adis = adis;
            this.vra = vra;
            this.vam = vam;
            this.tsstam = tsstam;
        }
    }

    /// <summary>
    /// Nullable members let a field be left out of the JSON when it does not apply. indatim and ins
    /// are not nullable, so they always appear, even in a cancellation header.
    /// </summary>
    class Invoiceheader
    {
        public string taxid { get; set; }
        public string irtaxid { get; set; }
        public long indatim { get; set; }
        public int? inty { get; set; }
        public int? inp { get; set; }
        public int ins { get; set; }
        public string tins { get; set; }
        public decimal? tprdis { get; set; }
        public decimal? tadis { get; set; }
        public decimal? tvam { get; set; }
        public decimal? todam { get; set; }
        public decimal? tbill { get; set; }
        public int? tob { get; set; }
        public string bid { get; set; }
        public string tinb { get; set; }
        public int? setm { get; set; }
        public decimal? cap { get; set; }
        public decimal? insp { get; set; }

        public Invoiceheader(string taxid, string irtaxid, long indatim, int? inty, int? inp, int ins, string tins, decimal? tprdis, decimal? tadis, decimal? tvam, decimal? todam, decimal? tbill, int? tob, string bid, string tinb, int? setm, decimal? cap, decimal? insp)
        {
            this.taxid = taxid;
            this.irtaxid = irtaxid;
            this.indatim = indatim;
            this.inty = inty;
            this.inp = inp;
            this.ins = ins;
            this.tins = tins;
            this.tprdis = tprdis;
            this.tadis = tadis;
            this.tvam = tvam;
            this.todam = todam;
            this.tbill = tbill;
            this.tob = tob;
            this.bid = bid;
            this.tinb = tinb;
            this.setm = setm;
            this.cap = cap;
            this.insp = insp;
        }
    }

    /// <summary>
    /// Has no properties, so each entry in payments serializes as an empty JSON object.
    /// </summary>
    class InvoicePayment
    {
        public InvoicePayment()
        {
        }
    }
}
