/*
 * Encrypts and decrypts UTF-8 text with DES in CBC mode, with Base64 ciphertext. Both directions
 * build their cipher through Create, so the same key text always gives the same key and IV, and
 * Decode only reverses an Encode made with equal key text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace HelperLibrary
{
    /// <summary>
    /// DES加密解密
    /// </summary>
    public static class DESEncrypt
    {
        /// <summary>
        /// 加密，返回Base64文本
        /// </summary>
        public static string Encode(string data, string key)
        {
            using (DES des = Create(key))
            {
                return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(data), des.IV));
            }
        }

        /// <summary>
        /// 解密Base64文本
        /// </summary>
        public static string Decode(string data, string key)
        {
            using (DES des = Create(key))
            {
                return Encoding.UTF8.GetString(des.DecryptCbc(Convert.FromBase64String(data), des.IV));
            }
        }

        /// <summary>
        /// 由密钥文本的MD5得出8字节密钥和8字节向量
        /// </summary>
        private static DES Create(string key)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key));
            DES des = DES.Create();
            // MD5 yields 16 bytes: bytes 0 to 7 become the key and bytes 8 to 15 the IV.
            des.Key = hash[..8];
            des.IV = hash[8..];
            return des;
        }
    }
}
