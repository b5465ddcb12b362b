/*
 * Calls the event-store unlock cloud function with the store name as its only parameter and
 * returns the pending task; EventUnlockChecker decides the unlock state from whether that task
 * succeeds.
 */
using Parse;
using Callarix.Constants.Parse;
using System.Collections.Generic;
using System.Threading.Tasks;

public class POEventStoreUnlock : ParseObject
{
    public static Task<POEventStoreUnlock> GetStoreCheckerRoutine(string storeName)
    {
        IDictionary<string, object> parameters = new Dictionary<string, object>
        {
            {"store", storeName }
        };

        return ParseCloud.CallFunctionAsync<POEventStoreUnlock>(CloudCode.CheckEventStoreUnlocks, parameters);
    }
}
