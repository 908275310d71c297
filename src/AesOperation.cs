using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RenbeRix
{
    /// <summary>
    /// AES string encryption of the stored licence and usage values: the text is encrypted with the
    /// given key and IV and kept as base64, so that what one part writes another reads back.
    /// </summary>
    public static class AesOperation
    {
        public static string Encrypt(string plainText, byte[] iv, byte[] key)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string Decrypt(string cipherText, byte[] iv, byte[] key)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return "";
            }
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
            {
                byte[] cipher = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
