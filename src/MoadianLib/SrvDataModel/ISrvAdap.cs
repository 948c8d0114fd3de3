/*
 * Accessors for one invoice's data: the date and serial of the invoice and of any referenced
 * invoice, its totals, body lines and payments, the buyer's identity, and the codes for bill type,
 * buyer type and payment type.
 */
using System;
using System.Collections.Generic;

namespace TstJWS.MoadianLib.SrvDataModel
{
    interface ISrvAdap
    {
		DateTime InvoiceDate();
		Int64 Serial();
		Decimal FinalTotal();
		Decimal OtherAdditions();
		Decimal TotalAfterDiscount();
		Decimal TotalBeforeDiscount();
		Decimal VATTotal();
		List<InvoiceBody> Body();
		List<InvoicePayment> Payments();
		String InvoiceGUID();
		int GetContext();
		DateTime RefInvoiceDate();
		Int64 RefSerial();
		int BillType();
		int BuyerType();
		String BuyerNationalCode();
		String BuyerEconomicCode();
		int PaymentType();
        Decimal CashAmount();
		Decimal DebitAmout();
		
    }
}
