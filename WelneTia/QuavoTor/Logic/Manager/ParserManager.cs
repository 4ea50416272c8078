/*
 * Converts text to and from an encrypted transport form. Encoding deflates the UTF-8 bytes,
 * encrypts them with AES in ECB mode with PKCS7 padding, then Base64-encodes and URI-escapes the
 * result, and decoding undoes each step in reverse order. The string overloads wrap the byte
 * overloads, so both sides must use the same key and the same deflate choice. GetAesKey derives
 * that key from two strings, which must be given in the same order on both sides.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using QuavoTor.Common.Utility;

namespace QuavoTor.Logic.Manager
{
    /// <summary>
    /// 解析器
    /// </summary>
    public static class ParserManager
    {
        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="dataString"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string DecodeDataByKey(string dataString, byte[] key)
        {
            string result = string.Empty;

            // Unescaping must come before Base64 decoding, because any '%' escape left in place is
            // not a Base64 character and would make FromBase64String throw.
            dataString = UrlEncoder.unescapeURIComponent(dataString);

            byte[] data = Convert.FromBase64String(dataString);

            return DecodeDataByKey(data, key);
        }


        public static byte[] DecodeDataByKeyWithoutUTF8(byte[] data, byte[] key)
        {
            byte[] result;

            using (AesCryptoServiceProvider sp = new AesCryptoServiceProvider())
            {
                sp.Key = key;
                sp.Mode = CipherMode.ECB;
                sp.Padding = PaddingMode.PKCS7;
            
                using (var transform = sp.CreateDecryptor())
                {
                    // Decryption comes before inflating, so this only reverses EncodeDataByKey
                    // when it was called with deflate set to true.
                    result = ZipUtil.Inflate(transform.TransformFinalBlock(data, 0, data.Length));
                }
            }
            return result;
        }


        public static string DecodeDataByKey(byte[] data, byte[] key)
        {
            string result;

            using (AesCryptoServiceProvider sp = new AesCryptoServiceProvider())
            {
                sp.Key = key;
                sp.Mode = CipherMode.ECB;
                sp.Padding = PaddingMode.PKCS7;

                using (var transform = sp.CreateDecryptor())
                {
                    // TransformFinalBlock strips the PKCS7 padding; a wrong key or truncated input
                    // usually shows up here as a CryptographicException.
                    byte[] buff = transform.TransformFinalBlock(data, 0, data.Length);
                    buff = ZipUtil.Inflate(buff);
                    // The bytes are read as UTF-8 to match the encoding used by
                    // EncodeDataByKey(string, key).
                    result = Encoding.UTF8.GetString(buff);
                }
            }
            return result;
        }


        /// <summary>
        /// 编码数据
        /// </summary>
        /// <param name="dataString"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string EncodeDataByKey(string dataString, byte[] key)
        {
            string result = string.Empty;


            // Deflate is always on here, so the output decodes through DecodeDataByKey(string,
            // key).
            byte[] buffer = EncodeDataByKey(Encoding.UTF8.GetBytes(dataString), key, true);

            // 编码为字符串
            result = UrlEncoder.escapeURIComponent(Convert.ToBase64String(buffer,0,buffer.Length));
            
            return result;
        }

        public static byte[] EncodePostDataByKey(string dataString, byte[] key)
        {
            // Unlike EncodeDataByKey(string, key), the ciphertext is returned raw, without Base64
            // or URI escaping, so a receiver needs the byte[] decode overloads.
            byte[] buffer = EncodeDataByKey(Encoding.UTF8.GetBytes(dataString), key, true);
            return buffer;
        }

        public static byte[] EncodeDataByKey(byte[] data, byte[] key,bool deflate)
        {
            byte[] buffer = null;

            // Compression happens before encryption; with PKCS7 the ciphertext length is the input
            // length rounded up to the next multiple of 16, so 20 bytes become 32 and 32 become
            // 48.
            byte[] buff = deflate ? ZipUtil.Deflate(data) : data;

            using (AesCryptoServiceProvider sp = new AesCryptoServiceProvider())
            {
                sp.Key = key;
                sp.Mode = CipherMode.ECB;
                sp.Padding = PaddingMode.PKCS7;

                
                using (var transform = sp.CreateEncryptor())
                {
                    buffer = transform.TransformFinalBlock(buff, 0, buff.Length);
                }
            }
            

            return buffer;
        }

        /// <summary>
        /// 生成Byte
        /// </summary>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        /// <returns></returns>
        public static byte[] GetAesKey(string key1, string key2)
        {
            // 生成AES Key
            QuavoTor.Common.Utility.MD5 md5 = QuavoTor.Common.Utility.MD5.Create();

            byte[] keyBuffer1 = md5.ComputeHash(Encoding.UTF8.GetBytes(key1));

            byte[] keyBuffer2 = md5.ComputeHash(Encoding.UTF8.GetBytes(key2));

            // Order matters, since key1's hash forms the first half; if each hash is 16 bytes, the
            // 32-byte result selects AES-256.
            byte[] buffer = keyBuffer1.Concat(keyBuffer2).ToArray();

            return buffer;
        }
    }
}
