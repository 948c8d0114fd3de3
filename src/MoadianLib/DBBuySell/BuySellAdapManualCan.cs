/*
 * Cancel adapter whose reference date and serial come from the caller instead of the penultimate
 * tax record, and whose context is always cancel whatever TaxStatus holds.
 */
using System;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.Utils;

namespace TstJWS.MoadianLib.DBBuySell
{
    class BuySellAdapManualCan : DB.BuySellAdap
    {
        private string refInvDateTime;
        private long refSerial;    

        /// <summary>
        /// base(f) runs Init before these fields are set, which works because Init reads neither of
        /// them.
        /// </summary>
        public BuySellAdapManualCan(Faktor01 f, string refInvDateTime, long refSerial) : base(f)
        {
            this.refInvDateTime = refInvDateTime;
            this.refSerial = refSerial;
        }

        public override DateTime RefInvoiceDate()
        {
            return PersianDate.persianToDateTime(refInvDateTime);
        }

        public override long RefSerial()
        {
            return refSerial;
        }
        
        public override int GetContext()
        {
            return Invoice.CONTEXT_CANCEL;
        }
    }
}
