/*
 * Turns a password into Base64 DES ciphertext for storage, and back. Key and IV are fixed fields,
 * so the same password always gives the same text, and GetDecryptPwd reverses only what
 * GetEncryptPwd wrote.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SELREREX.Utility.Common
{
    /// <summary>
    /// Encrypts the remembered passwords with DES (the program's own key) into Base64, and back.
    /// An empty password stays empty; text that cannot be decrypted gives an empty password.
    /// </summary>
    public static class DesEncrypt
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("SELREREX");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("TradePk1");

        public static string GetEncryptPwd(string pwd)
        {
            if (string.IsNullOrEmpty(pwd))
            {
                return string.Empty;
            }
            using (DES des = DES.Create())
            using (ICryptoTransform encryptor = des.CreateEncryptor(Key, IV))
            {
                // UTF-8 is used on both sides, so non-ASCII passwords come back intact.
                // TransformFinalBlock adds the padding to the last block.
                byte[] data = Encoding.UTF8.GetBytes(pwd);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string GetDecryptPwd(string encryptedPwd)
        {
            if (string.IsNullOrEmpty(encryptedPwd))
            {
                return string.Empty;
            }
            try
            {
                using (DES des = DES.Create())
                using (ICryptoTransform decryptor = des.CreateDecryptor(Key, IV))
                {
                    // Text that is not Base64 throws FormatException, and a wrong padding or
                    // length throws CryptographicException. Both are caught below and give an
                    // empty result.
                    byte[] data = Convert.FromBase64String(encryptedPwd);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return string.Empty;
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
        }
    }
}
