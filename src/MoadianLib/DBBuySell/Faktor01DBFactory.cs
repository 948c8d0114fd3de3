/*
 * Chooses the loader by invoice kind: KIND_RETURN goes through Faktor01DBReturn, which also loads
 * the linked sell invoice, and any other kind through plain Faktor01DB; both overloads cast the
 * result to Faktor01.
 */
using System;
using System.Windows.Forms;
using TstJWS.MoadianLib.ClientDataModel;
using TstJWS.MoadianLib.DB;

namespace TstJWS.MoadianLib.DBBuySell
{
    internal class Faktor01DBFactory
    {
        public static Faktor01 CreateFaktor01(DataGridViewRow row)
        {
            // Exact, case-sensitive string comparison; the kind cell must hold a value, since
            // ToString is called on it.
            if (row.Cells["kind"].Value.ToString() == Faktor01DB.KIND_RETURN)
            {
                return (Faktor01)new Faktor01DBReturn().LoadObject(row);
            }
            else
            {
                return (Faktor01)new Faktor01DB().LoadObject(row);
            }
        }
        public static Faktor01 CreateFaktor01(String invenId, String kind)
        {
            if (kind == Faktor01DB.KIND_RETURN)
            {
                return (Faktor01)new Faktor01DBReturn().LoadObject(invenId);
            }
            else
            {
                return (Faktor01)new Faktor01DB().LoadObject(invenId);
            }
        }
    }
}
