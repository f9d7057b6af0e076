/*
 * Declares web-to-native account migration and provider lookup, both taking global state, a store
 * URL and a gateway URL.
 */
namespace Dazzle.Model.WebToNativeMigration
{
    public interface IWebToNativeAccountMigrationController
    {
        IProvider GetProvider(IGlobalState state, string storeUrl, string gatewayUrl);
        bool MigrateAccountFromWebToNative(IGlobalState state, string storeUrl, string gatewayUrl);
    }
}
