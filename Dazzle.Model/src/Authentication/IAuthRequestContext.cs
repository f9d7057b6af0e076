/*
 * Declares a disposable per-request authentication context that prepares a request, exposes its
 * headers and translated URL, and takes back the HTTP status with headers or a failure reason.
 */
using System;
using System.Collections.Generic;
using Obrotro.DeliveryServices.Clients.AuthManager;

namespace Dazzle.Model.Authentication
{
    public interface IAuthRequestContext : IDisposable
    {
        string[] GetHeaders();
        string GetTranslatedUrl();
        void SetReferenceUrl(string referenceUrl);
        AuthenticationResult Prepare();
        void ReportHttpResponse(uint responseStatus, IEnumerable<string> headers);
        void ReportHttpFailure(HttpFailureReason failReason);
    }
}
