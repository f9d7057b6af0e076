using System.IO;
using System.Xml.Serialization;

namespace Obrotro.Tests
{
    /// <summary>
    /// Writes a document with XmlSerializer and reads it back, as a caller of the contracts does.
    /// </summary>
    internal static class Xml
    {
        public static string Write<T>(T value)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        public static T Read<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }
    }
}
