/*
 * Encrypts and decrypts byte arrays with a Rijndael instance, using a key and IV that the caller
 * passes in. On top of that, encrypt2 turns text into UTF-8 bytes, encrypts them with
 * EncryptionParams.defaultKey and defaultIV, and returns base64. decrypt2 reverses those steps and
 * returns an empty string on any failure. EncryptionParams also holds a separate Key and IV pair
 * whose setters accept only 16-byte arrays.
 */
using System;

namespace AESEncryption
{
   public class EncryptDecrypt
    {
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            // The default mode is CBC with PKCS7 padding and a 128-bit block, so 5 clear bytes
            // give 16 cipher bytes and 16 clear bytes give 32.
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream writes the final padded block into ms, so ms.ToArray must
            // come after this line or the last block is missing.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }
        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.Security.Cryptography.Rijndael alg = System.Security.Cryptography.Rijndael.Create();

            alg.Key = Key;
            alg.IV = IV;
            System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, alg.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            // The final block is processed here, so a padding mismatch caused by a different key
            // or altered data throws at this point.
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        /// <summary>
        /// Text form of encrypted project files, keys and password fields: base64 of the UTF-8
        /// text encrypted with the default key and IV.
        /// </summary>
        public static string encrypt2(string clearText)
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(clearText);
            return Convert.ToBase64String(Encrypt(data, EncryptionParams.defaultKey, EncryptionParams.defaultIV));
        }

        /// <summary>
        /// Returns "" for text that encrypt2 did not write.
        /// </summary>
        public static string decrypt2(string cipherText)
        {
            try
            {
                // Trim tolerates whitespace around the base64. A null string, bad base64 and a
                // decryption failure all end in the catch.
                byte[] data = Convert.FromBase64String(cipherText.Trim());
                return System.Text.Encoding.UTF8.GetString(Decrypt(data, EncryptionParams.defaultKey, EncryptionParams.defaultIV));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
   public class EncryptionParams
   {
       public static byte[] defaultKey = new byte[16];
       public static byte[] defaultIV = new byte[16];

       private static byte[] key;
       private static byte[] iv;

       public static byte[] Key
       {
            get { return key; }
            // A null value throws at the Length check before anything is stored, so every stored
            // key is 16 bytes long.
            set { if (value.Length != 16)
                    throw new Exception("Key is not 16 bytes (128 bits)"); 
                key = value; }
       }

       public static byte[] IV
       {
           get { return iv; }
           set { if (value.Length != 16)
                    throw new Exception("IV is not 16 bytes (128 bits)");
                iv = value; }
       }

   }


}
