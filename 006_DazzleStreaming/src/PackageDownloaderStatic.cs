using System;

namespace Dazzle.Streaming
{
    public static class PackageDownloaderStatic
    {
        public static IPackageDownloader New_PackageDownloader()
        {
            IPackageDownloader ans;

            try
            {
                // Unknown names give a null type; that, a throwing constructor or a failed cast
                // all fall back below.
                Type type = Type.GetType(Dazzle.Config.PackageDownloaderClass);
                ans = (IPackageDownloader)(Activator.CreateInstance(type));
            }
            catch (Exception)
            {
                // default to BeldariaDeployDownloader
                ans = new BeldariaDeployDownloader();
            }

            return ans;
        }
    }
}
