// Stand-in for Parse.ParseCloud (Parse SDK): calls a cloud function of the stand-in server (StandIn.ParseServer.Functions); the task comes back already finished.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIn;

namespace Parse
{
    public static class ParseCloud
    {
        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            if (ParseServer.Offline)
                return Task.FromException<T>(ParseServer.Unreachable());
            Func<IDictionary<string, object>, object> function;
            if (!ParseServer.Functions.TryGetValue(name, out function))
                return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ScriptFailed, "Invalid function: \"" + name + "\""));
            try
            {
                object reply = function(parameters ?? new Dictionary<string, object>());
                return Task.FromResult(Reply<T>(reply));
            }
            catch (ParseException e)
            {
                return Task.FromException<T>(e);
            }
            catch (Exception e)
            {
                return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ScriptFailed, e.Message, e));
            }
        }

        /// <summary>The function's reply in the asked type; a reply that is no such thing (as a component type) comes back empty.</summary>
        private static T Reply<T>(object reply)
        {
            if (reply is ParseServer.Row && typeof(ParseObject).IsAssignableFrom(typeof(T)))
                return (T)(object)ParseObject.FromRow((ParseServer.Row)reply, typeof(T));
            if (reply is ParseObject && typeof(ParseObject).IsAssignableFrom(typeof(T)))
                return (T)ParseServer.ConvertTo(reply, typeof(T));
            try
            {
                return (T)ParseServer.ConvertTo(reply, typeof(T));
            }
            catch (InvalidCastException)
            {
                return default(T);
            }
        }
    }
}
