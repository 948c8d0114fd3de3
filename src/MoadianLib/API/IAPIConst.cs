/*
 * Declares an empty class, with the static members of TaxTableDB imported into scope.
 */
using static TstJWS.MoadianLib.DB.TaxTableDB;

namespace TstJWS.MoadianLib.API
{
    class IAPIConst
    {
    }
}
