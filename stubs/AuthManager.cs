// Stand-in for Obrotro.DeliveryServices.Clients.AuthManager, the authentication manager that part
// 008's authentication contracts name. No member of these types is used, so they are declared
// empty.
namespace Obrotro.DeliveryServices.Clients.AuthManager
{
    public enum AuthenticationResult
    {
    }

    public enum AuthenticationFlags
    {
    }

    public enum HttpFailureReason
    {
    }

    public interface IAMHttpRequest
    {
    }

    public delegate void UIStatusChangeDelegate();
}
