/*
 * Wraps the framework MD5 hash and formats digests as lowercase hex text.
 */
using System.Text;

namespace QuavoTor.Common.Utility
{
    /// <summary>
    /// MD5 摘要
    /// </summary>
    public class MD5
    {
        public static MD5 Create()
        {
            return new MD5();
        }

        public byte[] ComputeHash(byte[] data)
        {
            // Creates a new algorithm object per call and disposes it afterwards, so no state is
            // shared between calls.
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return md5.ComputeHash(data);
            }
        }

        /// <summary>
        /// 小写十六进制的 MD5 字符串
        /// </summary>
        public static string GetMd5String(string value)
        {
            var sb = new StringBuilder();
            foreach (byte b in Create().ComputeHash(Encoding.UTF8.GetBytes(value)))
            {
                // Two lowercase hex digits per byte turn the 16-byte digest into a 32-character
                // string.
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
