// Stand-in for Parse.ParseException (Parse SDK): the error a faulted Parse task carries, with its code.
using System;

namespace Parse
{
    public class ParseException : Exception
    {
        /// <summary>
        /// This stub's ErrorCode holds only a subset of the codes the Parse SDK defines.
        /// </summary>
        public enum ErrorCode
        {
            OtherCause = -1,
            InternalServerError = 1,
            ConnectionFailed = 100,
            ObjectNotFound = 101,
            InvalidQuery = 102,
            InvalidClassName = 103,
            MissingObjectId = 104,
            InvalidKeyName = 105,
            InvalidPointer = 106,
            InvalidJSON = 107,
            CommandUnavailable = 108,
            NotInitialized = 109,
            Timeout = 124,
            ScriptFailed = 141,
            ValidationFailed = 142
        }

        public ParseException(ErrorCode code, string message, Exception cause = null)
            : base(message, cause)
        {
            Code = code;
        }

        public ErrorCode Code { get; private set; }

        public override string ToString()
        {
            return "ParseException (" + Code + "): " + Message;
        }
    }
}
