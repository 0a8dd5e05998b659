using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml.Schema;
using Bravinix.ProjectObjectModel;

namespace MAPClient
{
    /// <summary>
    /// Static helpers that share one key and IV for every AES call, so text encrypted by encryptAES
    /// can only be read back through decryptAES.
    /// </summary>
    public class EncryptionUtility 
    {
        private static byte[] m_key = new byte[32];

        // Also length of 32
        private static byte[] m_iv = new byte[32];

        public static string md5Encrypt(string text)
        {
            // Returned unchanged if hashing fails, so callers can't tell a failure from the hash
            // of the input.
            string returnValue = text;
            try
            {
                //hash implementation
                System.Security.Cryptography.MD5CryptoServiceProvider x = new System.Security.Cryptography.MD5CryptoServiceProvider();

                //convert given string to byte array
                byte[] data = System.Text.Encoding.ASCII.GetBytes(text);
                //compute the hash
                data = x.ComputeHash(data);

                string ret = "";
                // Two lowercase hex digits per byte: a 16-byte MD5 hash gives a 32-character
                // string.
                for (int i = 0; i < data.Length; i++)
                    ret += data[i].ToString("x2").ToLower();

                return ret;
            }
            catch (Exception)
            {
            }
            return returnValue;
        }

        public static string decryptAES(string Value)
        {
            // Convert the base64 encoded string to bytes.  The string was
            // encrypted and base64 encoded.
            Byte[] encryptedText = Convert.FromBase64String(Value);

            // Decrypt the given bytes.
            Byte[] clearText = AESEncryption.EncryptDecrypt.Decrypt(encryptedText, m_key, m_iv);

            // Convert the decrypted data back to a string.
            Value = System.Text.Encoding.ASCII.GetString(clearText, 0, clearText.Length);

            return Value;
        }

        public static string encryptAES(string Value)
        {
            // Convert the string to the bytes to be encryted.
            Byte[] clearText = System.Text.Encoding.ASCII.GetBytes(Value);

            // Encrypt the given bytes.
            Byte[] encryptedText = AESEncryption.EncryptDecrypt.Encrypt(clearText, m_key, m_iv);

            // Convert the encrypted data to a base64 encoded string so
            // that it can be printed without giving funny characters or
            // causing parsing issues.
            Value = Convert.ToBase64String(encryptedText);

            return Value;
        }
    }
}
