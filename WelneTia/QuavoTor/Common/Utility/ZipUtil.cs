/*
 * Compresses and expands raw DEFLATE data in memory, with no zlib or gzip header.
 */
using System.IO;
using System.IO.Compression;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// 报文压缩（DEFLATE）
    /// </summary>
    public static class ZipUtil
    {
        public static byte[] Deflate(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                // The stream is disposed before ToArray because disposal writes the final
                // compressed block; ToArray still works after the MemoryStream is closed.
                using (var zip = new DeflateStream(output, CompressionMode.Compress))
                {
                    zip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] Inflate(byte[] data)
        {
            using (var input = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                // Reads until the stream ends, so the output size need not be known in advance.
                input.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
