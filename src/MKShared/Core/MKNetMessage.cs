using System;

namespace MKShared.Core
{
    /// <summary>
    /// Object that should be sent between client and server
    /// for each request
    /// </summary>
    public sealed class MKNetMessage
    {
        /// <summary>
        /// Body derived class for different type of request
        /// (ie <see cref="MKShared.EmailRegistration.MKRequestEmailRegistration"/>)
        /// </summary>
        public MKShared.Core.MKRequestBody body;
    }
}
