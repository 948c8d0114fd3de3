/*
 * Pairs the identifier of a return invoice with that of its sell invoice.
 */
namespace TstJWS.MoadianLib.ClientDataModel
{
    class TaxReturnInvoice
    {
        public int InvoiceIdenReturn { get; set; }
        public int InvoiceIdenSell { get; set; }
    }
}
