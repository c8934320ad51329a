// Stand-in for Z.ExtensionMethods (not served here): RSA encryption of a string with a key pair kept in
// the machine's key container named from the key, so that what one run encrypts the next run decrypts.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Z.ExtensionMethods
{
    public static class Extensions
    {
        public static string EncryptRSA(this string @this, string key)
        {
            using (var rsa = Rsa(key))
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(@this), true));
        }

        public static string DecryptRSA(this string @this, string key)
        {
            using (var rsa = Rsa(key))
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(@this), true));
        }

        private static RSACryptoServiceProvider Rsa(string key)
        {
            return new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "Z.ExtensionMethods." + key }) { PersistKeyInCsp = true };
        }
    }
}
