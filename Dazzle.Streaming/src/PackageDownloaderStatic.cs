/*
 * Creates the package downloader by reflection from a configured type name, falling back to
 * BeldariaDeployDownloader when that fails.
 */
using System;

namespace Dazzle.Streaming
{
    public static class PackageDownloaderStatic
    {
        public static IPackageDownloader New_PackageDownloader()
        {
            IPackageDownloader downloader;

            try
            {
                // An unresolved name makes GetType return null, so CreateInstance throws; that
                // exception, or a failed cast, reaches the catch.
                Type type = Type.GetType(Dazzle.Config.PackageDownloaderClass);
                downloader = (IPackageDownloader)Activator.CreateInstance(type);
            }
            catch (Exception)
            {
                // default to BeldariaDeployDownloader
                downloader = new BeldariaDeployDownloader();
            }

            return downloader;
        }
    }
}
