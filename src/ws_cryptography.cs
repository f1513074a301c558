/*
 * Encrypts and decrypts strings with a password. Both public methods derive the same key and IV
 * from the password through GenerateKeyFromPassword, so a given password and text always give the
 * same Base64 output. DecryptString reverses EncryptString only when both use the same password.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Vallanex
{
    public class ws_cryptography
    {
        /// <summary>
        /// Encrypt a string with the password using the Rijndael cipher.
        /// </summary>
        public static string EncryptString(string sourceString, string password)
        {
            // Need to use the same IV and Key with the same source string to get the same encoded output.
            RijndaelManaged tCipher = new RijndaelManaged();
            byte[] key, iv;
            // With the default 256-bit key and 128-bit block, this asks for 32 key bytes and 16 IV
            // bytes.
            GenerateKeyFromPassword(password, tCipher.KeySize, out key, tCipher.BlockSize, out iv);
            tCipher.Key = key;
            tCipher.IV = iv;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(sourceString);

            ICryptoTransform cTransform = tCipher.CreateEncryptor();
            // Default padding fills out the last block, so an empty string still yields 16 bytes,
            // which Base64 turns into 24 characters.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            cTransform.Dispose();

            return Convert.ToBase64String(resultArray);
        }

        /// <summary>
        /// Decrypt a string with a password using the Rijndael cipher. The string must have been
        /// encrypted using the EncryptString function with the same password.
        /// </summary>
        public static string DecryptString(string sourceString, string password)
        {
            RijndaelManaged tCipher = new RijndaelManaged();
            byte[] key, iv;
            GenerateKeyFromPassword(password, tCipher.KeySize, out key, tCipher.BlockSize, out iv);
            tCipher.Key = key;
            tCipher.IV = iv;
            // Input that is not valid Base64 throws here, before any decryption.
            byte[] toDecryptArray = Convert.FromBase64String(sourceString);

            ICryptoTransform cTransform = tCipher.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            cTransform.Dispose();

            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// Creates the Key and IV matrices. This uses a known constant salt
        /// to generate repeatable results for a given password.
        /// </summary>
        private static void GenerateKeyFromPassword(string password, int keySize, out byte[] key, int blockSize, out byte[] iv)
        {
            byte[] salt = UTF8Encoding.UTF8.GetBytes("vallanex");
            Rfc2898DeriveBytes pwGen = new Rfc2898DeriveBytes(password, salt);
            pwGen.IterationCount = 1000;

            // Both GetBytes calls read one continuing PBKDF2 stream, so the key must be taken
            // before the IV. Swapping them changes every output and breaks decryption of existing
            // text.
            key = pwGen.GetBytes(keySize/8);
            iv  = pwGen.GetBytes(blockSize/8);
        }
    }
}
