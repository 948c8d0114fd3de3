/*
 * Callbacks that store a reference number against a record id and apply the result of a status
 * inquiry.
 */
using System;
using TstJWS.MoadianLib.SrvResponse;

namespace TstJWS.MoadianLib.DBBuySell
{
    public interface IUpdateTaxStatus
    {
        void AddRefNO(String uid, String refNo);
        void AfterInquiryStatus(ResInquiryAPI resInquiry);
    }
}
