/*
 * Turns strings into Base64 text encrypted with TripleDES in ECB mode, and back. Strings become
 * bytes through Encoding.Default, and the key text is hashed with MD5 to give the TripleDES key.
 * That key text is an optional caller key placed in front of KEY_064. Decrypt runs the same steps
 * in reverse and needs the same caller key that Encrypt used, because any other key gives a
 * different hash.
 */
namespace TorroFen.Common
{
    using OSExtension;
    using System;
    using System.Security.Cryptography;
    using System.Text;

    internal static class EncryptsHelper
    {
        public static readonly string KEY_064 = "YOUR_KEY_064_HERE";

        internal static string Decrypts(string original, string key)
        {
            return Decrypt(original, key, Encoding.Default);
        }

        internal static string Decrypt(string original)
        {
            return Decrypt(original, string.Empty, Encoding.Default);
        }

        internal static string Encrypt(string original)
        {
            // Null or empty input returns an empty string instead of ciphertext, and Decrypt maps
            // empty input straight back to empty.
            if (original == null || original == string.Empty) return string.Empty;
            byte[] byte_encry = Encoding.Default.GetBytes(original);
            byte[] byte_encry_KEY = System.Text.Encoding.Default.GetBytes(KEY_064);
            return Convert.ToBase64String(Encrypt(byte_encry, byte_encry_KEY));
        }

        internal static string Encrypt(string original, string key)
        {
            if (original == null || original == string.Empty) return string.Empty;
            byte[] byte_encry = Encoding.Default.GetBytes(original);
            // The caller key goes before KEY_064. Encrypt(original) uses KEY_064 alone, which
            // matches Decrypt(original), whose empty key adds nothing in front.
            byte[] byte_encry_KEY = System.Text.Encoding.Default.GetBytes(key + KEY_064);
            return Convert.ToBase64String(Encrypt(byte_encry, byte_encry_KEY));
        }

        internal static string Decrypt(string encrypted, string key, Encoding encoding)
        {
            if (encrypted == null || encrypted == string.Empty) return string.Empty;

            string result;
            // Any failure is swallowed and returns an empty string, so callers cannot tell bad
            // input from empty input. Failures include text that is not Base64 and a decrypt whose
            // padding check fails under the wrong key.
            try
            {
                byte[] encry = Convert.FromBase64String(encrypted);
                byte[] encry_KEY = System.Text.Encoding.Default.GetBytes(key + KEY_064);
                result = encoding.GetString(Decrypt(encry, encry_KEY));
            }

            catch
            {
                result = string.Empty;
            }

            return result;
        }

        internal static byte[] MakeMD5(byte[] original)
        {
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

            return hashmd5.ComputeHash(original);
        }

        internal static byte[] Encrypt(byte[] original, byte[] key)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            // MD5 always yields 16 bytes, a valid TripleDES key length, whatever the length of the
            // key text.
            des.Key = MakeMD5(key);
            // ECB encrypts each 8-byte block on its own, so no IV is involved, and the provider's
            // default padding fills the last block.
            des.Mode = CipherMode.ECB;

            return des.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
        }

        internal static byte[] Decrypt(byte[] encrypted, byte[] key)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            des.Key = MakeMD5(key);
            des.Mode = CipherMode.ECB;

            return des.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
        }
    }
}
