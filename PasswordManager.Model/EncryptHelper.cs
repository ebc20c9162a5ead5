/*
 * Internal pass-through to HelperLibrary's DESEncrypt that encodes and decodes strings with a key
 * the caller supplies.
 */
using HelperLibrary;

namespace PasswordManager.Model
{
    /// <summary>
    /// 加密解密静态类
    /// </summary>
    class EncryptHelper
    {

        /// <summary>
        /// 解密
        /// </summary>
        internal static string Decode(string data, string key)
        {
            // The output and any errors come from DESEncrypt.Decode unchanged.
            return DESEncrypt.Decode(data, key);
        }
        /// <summary>
        /// 加密
        /// </summary>
        internal static string Encode(string data, string key)
        {
            return DESEncrypt.Encode(data, key);
        }
    }
}
