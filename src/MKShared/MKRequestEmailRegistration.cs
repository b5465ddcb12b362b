/*
 * Defines the actions an email sign-up request can ask for, and a request body derived from the
 * shared base that carries an action, a code and an email. Each property has a public setter and a
 * private getter, so other code can fill a request but cannot read it back; [JsonProperty] lets the
 * serializer write them.
 */
using System;
using MKShared.Core;
using Newtonsoft.Json;

namespace MKShared
{
    /// <summary>
    /// Actions to be taken with <see cref="MKShared.EmailRegistration.MKRequestEmailRegistration"/>,
    /// must match with server
    /// </summary>
    public enum RequestAction
    {
        /// <summary>
        /// Values are implicit, starting at 0 and rising by one, so inserting or reordering members
        /// shifts the numbers of those after them.
        /// </summary>
        RegisterNewUser,
        SendVerificationEmail,
        ValidateEmail,
        SubscribeUser,
        ValidationStatus,
        RegistrationStatus,
        MailChimpRegistrationCheck
    }
}

namespace MKShared.EmailRegistration
{
    /// <summary>
    /// Email Registration request
    /// </summary>
    public class MKRequestEmailRegistration : MKRequestBody
    {
        /// <summary>
        /// Action to be taken with this request
        /// </summary>
        [JsonProperty]
        public RequestAction Action { set; private get; }

        /// <summary>
        /// Verification code, used for validation of email address
        /// </summary>
        [JsonProperty]
        public string Code { set; private get; }

        /// <summary>
        /// New user's email address
        /// </summary>
        [JsonProperty]
        public string Email { set; private get; }
    }
}
