/*
 * Exercises the invoice, tax-record, return-link and preference classes directly against the SQL
 * Server database, which the constructor resets to sample data before each test. Invoices are
 * built through Faktor01DBFactory and read through BuySellAdap, and the status columns they leave
 * behind are checked through TestEnv.TaxRow. Where a case needs other data, rows are edited with
 * raw SQL through DBConn. The status checks follow a tax record from idle, to sent with a
 * reference number, to success or failure after inquiry, with the invoice's own taxStatus moving
 * alongside.
 */
using System;
using System.Data;
using System.Linq;
using TstJWS.MoadianLib;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DataModel;
using TstJWS.MoadianLib.DB;
using TstJWS.MoadianLib.DBBuySell;
using TstJWS.MoadianLib.SrvResponse;
using TstJWS.MoadianLib.Utils;
using Xunit;

namespace TstJWS.Tests
{
    /// <summary>
    /// The accounting program's database through the program's own classes, on the SQL Server
    /// stand-in; each test starts from the sample data.
    /// </summary>
    public class DbTests
    {
        public DbTests()
        {
            TestEnv.ResetDb();
        }

        [Fact]
        public void SaleInvoiceLoadsWithItemsPaymentsPersonAndTaxRecords()
        {
            // Invoice iden "3" loads as sale number 1003, with its two item tax ids, one payment,
            // the buyer's national code and its latest tax record; there is no earlier record.
            Faktor01 sale = Faktor01DBFactory.CreateFaktor01("3", Faktor01DB.KIND_SELL);
            Assert.Equal(1003M, sale.Faknum);
            Assert.Equal(new[] { "2330000000011", "2330000000042" }, sale.MoadianFaktorls.Select(f => f.SSTID).OrderBy(s => s));
            Assert.Equal(1000000M, Assert.Single(sale.Payments).Amount);
            Assert.Equal("1234567891", sale.MAshkhas.ExtraInfo.NationalCode);
            Assert.Equal("6f1c2a10-0003-4c3e-9a55-000000000003", sale.LastTaxTable.UUqId);
            Assert.Null(sale.PenultimateTaxTable);

            BuySellAdap adap = new BuySellAdap(sale);
            // The totals trace as 4000000 before discount, plus 400000 VAT (10%), for a final
            // 4400000. Invoice 3 gives payment type 3, invoice 2 gives 2 and invoice 1 gives 1.
            Assert.Equal(4000000M, adap.TotalBeforeDiscount());
            Assert.Equal(400000M, adap.VATTotal());
            Assert.Equal(4400000M, adap.FinalTotal());
            Assert.Equal(3, adap.PaymentType());
            Assert.Equal(2400000M, adap.CashAmount());
            Assert.Equal(1, adap.GetContext());
            // RefSerial throws for this sale, which has no penultimate tax record.
            Assert.Throws<ExceptionMoadian>(() => adap.RefSerial());

            Faktor01 debt = Faktor01DBFactory.CreateFaktor01("2", Faktor01DB.KIND_SELL);
            Assert.Null(debt.MAshkhas.ExtraInfo);
            Assert.Equal(2, new BuySellAdap(debt).PaymentType());
            Assert.Equal(1, new BuySellAdap(Faktor01DBFactory.CreateFaktor01("1", Faktor01DB.KIND_SELL)).PaymentType());
        }

        [Fact]
        public void ReturnInvoiceNeedsItsLinkedSaleAndKeepsTheRemainingItems()
        {
            // A return invoice can't be built until it is linked to a sale.
            Assert.Contains("فاکتور فروش برای این فاکتور مرجوعی تعیین نشده است",
                Assert.Throws<ExceptionMoadian>(() => Faktor01DBFactory.CreateFaktor01("4", Faktor01DB.KIND_RETURN)).Message);

            // Inserting the link also sets the sale's taxStatus to HAS_RETURN.
            new TaxReturnInvoiceDB().Insert(new TaxReturnInvoice { InvoiceIdenReturn = 4, InvoiceIdenSell = 3 });
            Assert.Equal(Faktor01DB.HAS_RETURN, (int)TestEnv.TaxRow(3)["taxStatus"]);
            Faktor01Return ret = (Faktor01Return)Faktor01DBFactory.CreateFaktor01("4", Faktor01DB.KIND_RETURN);
            // From the sample rows the return yields quantities 2 and 4. Reading MoadianFaktorls a
            // second time gives the same result, because it does not alter the sale's own items.
            Assert.Equal(new[] { 2M, 4M }, ret.MoadianFaktorls.OrderBy(f => f.Kalacode).Select(f => f.Tedad));
            Assert.Equal(Invoice.CONTEXT_RETURN, new BuySellAdap(ret).GetContext());
            // Each read starts again from the sale's items, which stay as sold.
            Assert.Equal(new[] { 2M, 4M }, ret.MoadianFaktorls.OrderBy(f => f.Kalacode).Select(f => f.Tedad));
            Assert.Equal(new[] { 3M, 4M }, ret.SellInvoice.OnlyInvoiceFaktorls.OrderBy(f => f.Kalacode).Select(f => f.Tedad));
            // The sale's record has not been accepted yet, so there is nothing to refer to.
            Assert.Throws<ExceptionMoadian>(() => ret.PenultimateTaxTable);

            // The database rejects a second link for the same return, and AnalyseError turns that
            // exception into a readable message.
            Exception repeated = Record.Exception(() => new TaxReturnInvoiceDB().Insert(new TaxReturnInvoice { InvoiceIdenReturn = 4, InvoiceIdenSell = 3 }));
            Assert.StartsWith("قبلا برای این فاکتور مرجوعی، فاکتور فروش مرجع انتخاب شده است.", MoadianErrHandler.AnalyseError(repeated));

            // Raising the returned quantity to 4 makes reading MoadianFaktorls throw, not building
            // the invoice, because the check runs when the items are read.
            DBConn.GetInstance().GetCommand("update faktorl set tedad = 4 where fakcode = 4").ExecuteNonQuery();
            Assert.Contains("بیشتر از کالاهای", Assert.Throws<ExceptionMoadian>(() => Faktor01DBFactory.CreateFaktor01("4", Faktor01DB.KIND_RETURN).MoadianFaktorls).Message);
            // Restores the quantity to 3, then copies sale 3's line for kalacode 104 into return
            // 4, with its first columns and a few others replaced by fixed values. Reading the
            // items then throws the other refusal.
            DBConn.GetInstance().GetCommand("update faktorl set tedad = 3 where fakcode = 4; insert into faktorl select 4, 2001, kind, kala, 4, ghymat_2, ghymat_2, tarikh, joz, vahed, anbarnum, kalacode, esm, gooroh, 9, rowDiscount, rowDesc, rowWage, rowWagePercent, VATPercentL, VATIncludedL, VATVal from faktorl where fakcode = 3 and kalacode = 104").ExecuteNonQuery();
            Assert.Contains("امکان برگشت تمامی کالاهای", Assert.Throws<ExceptionMoadian>(() => Faktor01DBFactory.CreateFaktor01("4", Faktor01DB.KIND_RETURN).MoadianFaktorls).Message);

            // Unlinking sets the sale back to RE_UPLOADED and removes the link, so the return can
            // no longer be built.
            new TaxReturnInvoiceDB().UnlinkReferenceSell(new TaxReturnInvoice { InvoiceIdenReturn = 4, InvoiceIdenSell = 3 });
            Assert.Equal(Faktor01DB.RE_UPLOADED, (int)TestEnv.TaxRow(3)["taxStatus"]);
            Assert.Throws<ExceptionMoadian>(() => Faktor01DBFactory.CreateFaktor01("4", Faktor01DB.KIND_RETURN));
        }

        [Fact]
        public void PrefWritesThenReadsAndRefusesAnUnknownCurrency()
        {
            // A value with a quote and a trailing space round-trips unchanged. A second save for
            // the same key replaces its row rather than adding one, as the count of 1 shows.
            PrefMngTbl.Write(PrefMngTbl.USER_ALIAS, "O'Brien ");
            Assert.Equal("O'Brien ", Pref.GetUserAlias());
            Pref.SaveUserAlias("دوم");
            Assert.Equal("دوم", Pref.GetUserAlias());
            Assert.Equal(1, DBUtils.Select("select * from Pref_Mng where akey = 'USERALIAS'", "p").Tables["p"].Rows.Count);

            // 10000 is accepted. 100 is refused with ExceptionMoadian and leaves the stored 10000
            // in place.
            Pref.SaveCurrencyMulti(10000);
            Assert.Equal(10000, Pref.CurrencyMulti());
            Assert.Throws<ExceptionMoadian>(() => Pref.SaveCurrencyMulti(100));
            Assert.Equal(10000, Pref.CurrencyMulti());

            // Currency type 0 makes CurrencyMulti(false) return 0, while the default call throws.
            // CheckCurrency shows its warning and returns false.
            PrefMngTbl.Write(PrefMngTbl.CURRENCY_TYPE, 0);
            Assert.Equal(0, Pref.CurrencyMulti(false));
            Assert.Throws<ExceptionMoadian>(() => Pref.CurrencyMulti());
            bool valid = true;
            Assert.Contains("لطفا واحد پول", Assert.Single(TestEnv.Dialogs(() => valid = Pref.CheckCurrency())));
            Assert.False(valid);
        }

        [Fact]
        public void TaxRecordInsertUsesAnIdleOrFailedRecordElseAddsOne()
        {
            // A new record for invoice 1, set to SERIALNO_NOT_DEF and IDLE. Insert returns the
            // uuid of invoice 1's existing sample record, not the one generated here.
            TaxTable record = new TaxTable(TaxTableDB.SERIALNO_NOT_DEF, 1, "1403/09/30 10:00:00", Guid.NewGuid().ToString(), "", TaxTableDB.IDLE, "", "", "");
            Assert.Equal("6f1c2a10-0001-4c3e-9a55-000000000001", record.Insert());

            DBConn.GetInstance().GetCommand("update TaxTable set uploadStatus = 1 where invoiceIden = 1").ExecuteNonQuery();
            // After uploadStatus is set to 1, Insert returns the record's UUqId, which is also the
            // uuid of the first record LoadObject gives for invoice 1.
            Assert.Equal(record.UUqId, record.Insert());
            Assert.Equal(record.UUqId, ((System.Collections.Generic.List<TaxTable>)new TaxTableDB().LoadObject("1"))[0].UUqId);

            DBConn.GetInstance().GetCommand("update TaxTable set uploadStatus = 2 where uuqid = '" + record.UUqId + "'").ExecuteNonQuery();
            // Once that record's uploadStatus is 2, inserting another record for invoice 1 still
            // returns record.UUqId, and invoice 1 ends with two TaxTable rows.
            Assert.Equal(record.UUqId, new TaxTable(-1, 1, "1403/09/30 11:00:00", Guid.NewGuid().ToString(), "", 0, "", "", "").Insert());
            Assert.Equal(2, DBUtils.Select("select * from TaxTable where invoiceIden = 1", "t").Tables["t"].Rows.Count);
        }

        [Fact]
        public void ReferenceAndInquiryMoveTheStatusesAsTheStateManagerSays()
        {
            Faktor01DB db = new Faktor01DB();
            string uid1 = "6f1c2a10-0001-4c3e-9a55-000000000001";
            // Inquiry is refused for a record that has no reference number yet.
            Assert.Throws<ExceptionMoadian>(() => db.AfterInquiryStatus(new ResInquiryAPI { Uid = uid1, Status = ResInquiryAPI.SUCCESS }));

            // AddRefNO sets uploadStatus to SENT, stores the reference number and moves the
            // invoice to PROCESSING. A second reference number for the same uuid is refused.
            db.AddRefNO(uid1, "ref-1");
            Assert.Equal(TaxTableDB.SENT, (int)TestEnv.TaxRow(1)["uploadStatus"]);
            Assert.Equal("ref-1", TestEnv.TaxRow(1)["referenceNO"]);
            Assert.Equal(Faktor01DB.PROCESSING, (int)TestEnv.TaxRow(1)["taxStatus"]);
            Assert.Contains("قبلا ثبت شده", Assert.Throws<ExceptionMoadian>(() => db.AddRefNO(uid1, "ref-2")).Message);

            // A successful inquiry sets SUCCESS and UPLOADED; a repeated inquiry on the finished
            // record is refused.
            db.AfterInquiryStatus(new ResInquiryAPI { Uid = uid1, Status = ResInquiryAPI.SUCCESS });
            Assert.Equal(TaxTableDB.SUCCESS, (int)TestEnv.TaxRow(1)["uploadStatus"]);
            Assert.Equal(Faktor01DB.UPLOADED, (int)TestEnv.TaxRow(1)["taxStatus"]);
            Assert.Throws<ExceptionMoadian>(() => db.AfterInquiryStatus(new ResInquiryAPI { Uid = uid1, Status = ResInquiryAPI.SUCCESS }));

            string uid2 = "6f1c2a10-0002-4c3e-9a55-000000000002";
            db.AddRefNO(uid2, "ref-3");
            Data data = new Data { Error = new System.Collections.Generic.List<Error> { new Error { Code = "E1", Message = "wrong", Type = "ERROR" } },
                Warning = new System.Collections.Generic.List<Error>() };
            // A failed inquiry writes each error as "code: message/" into errStr, so this single
            // error gives "E1: wrong/". It also returns the invoice to CREATED so it can be sent
            // again.
            db.AfterInquiryStatus(new ResInquiryAPI { Uid = uid2, Status = ResInquiryAPI.FAILED, Data = data });
            Assert.Equal(TaxTableDB.FAILED, (int)TestEnv.TaxRow(2)["uploadStatus"]);
            Assert.Equal("E1: wrong/", TestEnv.TaxRow(2)["errStr"]);
            Assert.Equal(Faktor01DB.CREATED, (int)TestEnv.TaxRow(2)["taxStatus"]);

            // A reply with no fields set is refused with a message naming NULL, and AddRefNO
            // refuses a uuid that has no record.
            Assert.Contains("NULL", Assert.Throws<ExceptionMoadian>(() => db.AfterInquiryStatus(new ResInquiryAPI())).Message);
            Assert.Throws<ExceptionMoadian>(() => db.AddRefNO(Guid.NewGuid().ToString(), "ref-4"));
        }

        [Fact]
        public void AutomaticBillTypeFollowsTheDetectionSetting()
        {
            Faktor01 withBuyer = Faktor01DBFactory.CreateFaktor01("1", Faktor01DB.KIND_SELL);
            // Under the default detection setting, invoice 1 gets bill type 1, which is also
            // written to its tax row, while invoice 2 throws.
            withBuyer.SetBillType();
            Assert.Equal(1, withBuyer.BillType);
            Assert.Equal(1, (int)TestEnv.TaxRow(1)["billType"]);

            Assert.Throws<ExceptionMoadian>(() => Faktor01DBFactory.CreateFaktor01("2", Faktor01DB.KIND_SELL).SetBillType());
            // Under BILL_DETECTION_NAT_CODE, invoice 2 falls to type 2 and invoice 3 to type 1.
            PrefMngTbl.Write(PrefMngTbl.BILL_TYPE_DETECTION, PrefMngTbl.BILL_DETECTION_NAT_CODE);
            Faktor01 noBuyer = Faktor01DBFactory.CreateFaktor01("2", Faktor01DB.KIND_SELL);
            noBuyer.SetBillType();
            Assert.Equal(2, noBuyer.BillType);
            Faktor01 natCode = Faktor01DBFactory.CreateFaktor01("3", Faktor01DB.KIND_SELL);
            natCode.SetBillType();
            Assert.Equal(1, natCode.BillType);

            PrefMngTbl.Write(PrefMngTbl.BILL_TYPE_DETECTION, PrefMngTbl.BILL_DETECTION_ALL_2);
            Faktor01 all2 = Faktor01DBFactory.CreateFaktor01("3", Faktor01DB.KIND_SELL);
            // A freshly loaded invoice keeps its stored type 1 under BILL_DETECTION_ALL_2.
            // Resetting with SetBillType(0) and then detecting again writes type 2.
            Assert.Equal(1, all2.BillType);
            all2.SetBillType(0);
            all2.SetBillType();
            Assert.Equal(2, (int)TestEnv.TaxRow(3)["billType"]);

            // Type 1 is refused for the invoice detected as type 2, and taxStatus 3 blocks any
            // change of bill type.
            Assert.Throws<ExceptionMoadian>(() => noBuyer.SetBillType(1));
            DBConn.GetInstance().GetCommand("update faktor01 set taxStatus = 3 where invIden = 3").ExecuteNonQuery();
            Assert.Throws<ExceptionMoadian>(() => Faktor01DBFactory.CreateFaktor01("3", Faktor01DB.KIND_SELL).SetBillType(2));
        }
    }
}
