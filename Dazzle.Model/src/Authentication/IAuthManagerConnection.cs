/*
 * Declares a disposable contract for an authentication connection: it creates per-request
 * IAuthRequestContext objects from a URL, display name and flags, clears credentials, logs off,
 * reads and adds cookies, and raises StatusChanged.
 */
using System;
using System.Collections.Generic;
using Obrotro.DeliveryServices.Clients.AuthManager;
using Dazzle.BaseClassLibrary.Net;

namespace Dazzle.Model.Authentication
{
    public interface IAuthManagerConnection : IDisposable
    {
        void ClearAllCredentials();
        IAuthRequestContext CreateRequestContext(string url, string displayName, AuthenticationFlags authenticationFlags);
        void LogOff();
        void LogOffAuthService(string authTokenServiceUrl);
        void CancelAllCalls();
        IAMHttpRequest CreateAMHttpRequest();
        bool IsLoggedOnToAuthService(string authTokenServiceUrl);
        event UIStatusChangeDelegate StatusChanged;
        /// <summary>
        /// The URL comes back through a ref parameter, so the caller must assign outTrampolineUrl
        /// before the call; the AuthenticationResult reports the outcome.
        /// </summary>
        AuthenticationResult GenerateTrampolineUrl(string serviceUrl, AuthenticationFlags authenticationFlags, string optionalReferenceUrl, ref string outTrampolineUrl);
        /// <summary>
        /// Because outTranslatedUrl is an out parameter, the caller need not initialize it, and
        /// every implementation must assign it before returning.
        /// </summary>
        AuthenticationResult GetTranslatedUrl(string serviceUrl, AuthenticationFlags authenticationFlags, out string outTranslatedUrl);
        void SetClientWindow(IntPtr windowHandle);
        void GetSessionCookie(string url, ref string sessionCookie);
        List<Cookie> GetCookiesForDomain(string domain);
        void AddCookies(List<Cookie> cookies);
    }
}
