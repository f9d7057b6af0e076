/*
 * Lists the outcomes of checking a URL: Valid, which is zero, or one reason for refusing it.
 */
namespace Obrotro.DeliveryServices.CoreUtilities
{
    public enum UrlValidatorResultCode
    {
        Valid,
        NotWellFormed,
        QueryStringNotAllowed,
        FragmentNotAllowed,
        AlreadyInTheList,
        PathNotAllowed,
        InvalidScheme,
        UserInfoNotAllowed
    }
}
