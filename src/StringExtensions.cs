/*
 * Text helpers that cut by length or between markers, plus RSA with OAEP padding whose keys live
 * in a named machine key container.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Obsalin
{
    public static class StringExtensions
    {
        public static string Left(this string text, int length) => text.Substring(0, Math.Min(length, text.Length));

        public static string Right(this string text, int length) => text.Substring(Math.Max(0, text.Length - length));

        public static string GetBetween(this string text, string start, string end)
        {
            // For example, "a[b]c" with "[" and "]" gives "b"; if either marker is absent, the
            // result is empty.
            int from = text.IndexOf(start);
            if (from < 0) return "";
            from += start.Length;
            int to = text.IndexOf(end, from);
            return to < 0 ? "" : text.Substring(from, to - from);
        }

        public static string EncryptRSA(this string text, string key) =>
            Convert.ToBase64String(Rsa(key).Encrypt(Encoding.UTF8.GetBytes(text), true));

        public static string DecryptRSA(this string text, string key) =>
            Encoding.UTF8.GetString(Rsa(key).Decrypt(Convert.FromBase64String(text), true));

        /// <summary>
        /// An empty key means the container named Obsalin; one name keeps one key pair, so
        /// EncryptRSA output decrypts later under the same name.
        /// </summary>
        private static RSACryptoServiceProvider Rsa(string key) => new RSACryptoServiceProvider(
            new CspParameters { KeyContainerName = key == "" ? "Obsalin" : key, Flags = CspProviderFlags.UseMachineKeyStore });
    }
}
