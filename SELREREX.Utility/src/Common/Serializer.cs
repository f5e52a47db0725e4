/*
 * Writes and reads objects as XML with XmlSerializer, either as a file or as a GZip-compressed
 * Base64 string. Each write and read pair must use the same type for the data to read back.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml.Serialization;

namespace SELREREX.Utility.Common
{
    /// <summary>
    /// XML serialisation to files, and to a compressed Base64 string that fits on a command line.
    /// </summary>
    public static class Serializer
    {
        public static void XmlSerializerToFile<T>(T obj, string fileName)
        {
            XmlSerializerToFile(obj, fileName, Encoding.UTF8);
        }

        public static void XmlSerializerToFile<T>(T obj, string fileName, Encoding encoding)
        {
            // GetFullPath lets a bare file name resolve to the current folder, so the folder that
            // gets created is never an empty path.
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Directory.CreateDirectory(dir);
            using (StreamWriter writer = new StreamWriter(fileName, false, encoding))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
        }

        /// <summary>
        /// Gives the default of T when the file does not exist.
        /// </summary>
        public static T XmlDeserializerFromFile<T>(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return default(T);
            }
            // true makes the reader detect the encoding from a byte order mark, so files written
            // with another encoding through the overload still read.
            using (StreamReader reader = new StreamReader(fileName, true))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static string XMLSerializeAndCompressToBase64(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The GZip stream is closed before ToArray, so its last compressed block is
                // written into the memory stream.
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    // The runtime type is used, so a derived object serialises with its own
                    // members. A null obj throws here.
                    new XmlSerializer(obj.GetType()).Serialize(zip, obj);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static T XMLDeserializeAndDecompressFromBase64<T>(string text)
        {
            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(text)))
            using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(zip);
            }
        }
    }
}
