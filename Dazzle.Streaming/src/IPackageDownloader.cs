/*
 * Contract for a package downloader: refresh on demand, register with global state, and write
 * output into an XmlElement.
 */
using System.Xml;

using Dazzle.Model;

namespace Dazzle.Streaming
{
    public interface IPackageDownloader
    {
        void Refresh(bool foreground);

        void Register(IGlobalState state);
        void DbDump(XmlElement element, string options);
    }
}
