/*
 * Contract for a data source that loads one record by grid row or by key, lists records as a
 * binding source with an optional filter, and inserts an object, returning a string.
 */
namespace TstJWS.MoadianLib.DB
{
    using System.Windows.Forms;
    interface IDBAdap
    {
        object LoadObject(DataGridViewRow row);
        object LoadObject(string key);
        BindingSource SelectAll();
        BindingSource SelectAll(string whereKind, string where);
        string Insert(object obj);
    }
}
