/*
 * An exception that carries an AuthenticationResult, set once at construction and publicly
 * readable; its message is built either from the result's text or from a wrapped inner exception.
 */
namespace Dazzle.Model.Authentication
{
    using System;
    using Obrotro.DeliveryServices.Clients.AuthManager;

    public class AuthenticationException : Exception
    {
        public AuthenticationResult AuthenticationResult { get; private set; }
        public AuthenticationException(AuthenticationResult authenticationResult)
            : base("Authentication result is " + authenticationResult)
        {
            this.AuthenticationResult = authenticationResult;
        }

        /// <summary>
        /// innerException must not be null, because its Message is read to build the base message.
        /// </summary>
        public AuthenticationException(AuthenticationResult authenticationResult, Exception innerException)
            : base("Exception during authentication: " + innerException.Message, innerException)
        {
            this.AuthenticationResult = authenticationResult;
        }
    }
}
