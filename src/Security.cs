/*
 * Turns a string into Base64 Triple DES ciphertext in ECB mode and back, with the key taken as the
 * MD5 hash of one fixed ASCII string, so both methods derive the same 16-byte key and decryption
 * reads what encryption wrote.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace PasswordVault
{
    class Security
    {
        /// <summary>
        /// Replaced by each call with that call's bytes.
        /// </summary>
        byte[] Buffer = new byte[0];

        public string EncryptTripleDES(string Plaintext)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
            tripleDES.Key = hashMD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes("ENCRYPTION-KEY-PLACEHOLDER"));
            tripleDES.Mode = CipherMode.ECB;
            ICryptoTransform DESEncrypt = tripleDES.CreateEncryptor();
            // Text is encoded as UTF-8, and the default PKCS7 padding fills out the last 8-byte
            // block.
            Buffer = System.Text.Encoding.UTF8.GetBytes(Plaintext);
            string encryptedText = System.Convert.ToBase64String(
                DESEncrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
            return encryptedText;
        }

        public string DecryptTripleDES(string base64Text)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
            tripleDES.Key = hashMD5.ComputeHash(System.Text.Encoding.ASCII.GetBytes("ENCRYPTION-KEY-PLACEHOLDER"));
            tripleDES.Mode = CipherMode.ECB;
            ICryptoTransform DESDecrypt = tripleDES.CreateDecryptor();
            // Text that is not valid Base64, or ciphertext made under another key, throws here or
            // in TransformFinalBlock.
            Buffer = System.Convert.FromBase64String(base64Text);  
            string decryptedText = System.Text.Encoding.UTF8.GetString(
                DESDecrypt.TransformFinalBlock(Buffer, 0, Buffer.Length));
            return decryptedText;
        }
    }
}
