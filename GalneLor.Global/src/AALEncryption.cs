using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalneLor.Global
{
    /// <summary>
    /// Encrypts the passwords the program stores (database, mail, user passwords, configuration):
    /// AES with a key derived from the given key text; the result is Base64 (salt, IV, cipher text).
    /// </summary>
    public static class AALEncryption
    {
        private const int SaltLaenge = 16;
        private const int Iterationen = 100000;

        public static string Encrypt(string pText, string pSchluessel)
        {
            if (string.IsNullOrEmpty(pText))
                return pText;

            byte[] salt = RandomNumberGenerator.GetBytes(SaltLaenge);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(pSchluessel ?? string.Empty, salt, Iterationen, HashAlgorithmName.SHA256, 32);
                aes.GenerateIV();
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(pText), aes.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(salt);
                    ms.Write(aes.IV);
                    ms.Write(cipher);
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts a text of Encrypt; a wrong key or a damaged text throws CryptographicException. A text that is
        /// no text of Encrypt comes back as it is: AAPDBBenutzer.Insert stores the password plain and its Update
        /// reads that row back before it stores the encrypted one.
        /// </summary>
        public static string Decrypt(string pCipherText, string pSchluessel)
        {
            if (string.IsNullOrEmpty(pCipherText))
                return pCipherText;

            byte[] daten = new byte[pCipherText.Length];
            if (!Convert.TryFromBase64String(pCipherText, daten, out int laenge) || laenge < SaltLaenge + 32)
                return pCipherText;
            daten = daten.AsSpan(0, laenge).ToArray();
            using (Aes aes = Aes.Create())
            {
                int ivLaenge = aes.BlockSize / 8;
                byte[] salt = daten.AsSpan(0, SaltLaenge).ToArray();
                byte[] iv = daten.AsSpan(SaltLaenge, ivLaenge).ToArray();
                aes.Key = Rfc2898DeriveBytes.Pbkdf2(pSchluessel ?? string.Empty, salt, Iterationen, HashAlgorithmName.SHA256, 32);
                byte[] text = aes.DecryptCbc(daten.AsSpan(SaltLaenge + ivLaenge), iv);
                return Encoding.UTF8.GetString(text);
            }
        }
    }
}
