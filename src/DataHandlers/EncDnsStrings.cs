/*
 * Encrypts and decrypts strings with AES-128 in CBC mode with PKCS7 padding, producing and reading
 * Base64 text. Each call builds a fresh provider from the passphrase through GetProvider, so the
 * same passphrase must be used on both ends. The passphrase is read with Encoding.Default, while
 * the text itself is UTF-8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace TelneNo.DataHandlers
{

    public class EncDnsStrings
    {

        public static string EncryptString(string plainSourceStringToEncrypt, string passPhrase)
        {
            using (var aesProvider = GetProvider(System.Text.Encoding.Default.GetBytes(passPhrase)))
            {
                byte[] sourceBytes = System.Text.Encoding.UTF8.GetBytes(plainSourceStringToEncrypt);
                ICryptoTransform transformer = aesProvider.CreateEncryptor();
                return Convert.ToBase64String(transformer.TransformFinalBlock(sourceBytes, 0, sourceBytes.Length));
            }
        }

        public static string DecryptString(string base64StringToDecrypt, string passphrase)
        {
            using (var aesProvider = GetProvider(System.Text.Encoding.Default.GetBytes(passphrase)))
            {
                ICryptoTransform transformer = aesProvider.CreateDecryptor();
                byte[] crypto = Convert.FromBase64String(base64StringToDecrypt);
                byte[] encodedBytes = transformer.TransformFinalBlock(crypto, 0, crypto.Length);
                return Encoding.UTF8.GetString(encodedBytes);
            }
        }

        private static AesCryptoServiceProvider GetProvider(byte[] key)
        {
            var result = new AesCryptoServiceProvider();
            result.BlockSize = 128;
            result.KeySize = 128;
            result.Mode = CipherMode.CBC;
            result.Padding = PaddingMode.PKCS7;
            result.GenerateIV();
            // This fixed 16-byte IV replaces the generated one, so encryptor and decryptor agree
            // without the IV travelling with the ciphertext.
            result.IV = new byte[16];
            // The key must be set after KeySize, since GetKey sizes it from the algorithm's legal
            // key sizes.
            result.Key = GetKey(key, result);
            return result;
        }

        private static byte[] GetKey(byte[] suggestedKey, SymmetricAlgorithm p)
        {
            List<byte> kList = new List<byte>();
            // For AES the smallest legal size is 128 bits, so i runs 0, 8, …, 120 and gives 16
            // bytes, each wrapping around the passphrase bytes. For example, 5 passphrase bytes
            // give the pattern 0,1,2,3,4,0,1,… up to 16 entries. An empty passphrase makes the
            // modulo throw.
            for (int i = 0; i < p.LegalKeySizes[0].MinSize; i += 8)
            {
                kList.Add(suggestedKey[(i / 8) % suggestedKey.Length]);
            }
            return kList.ToArray();
        }
    }
}
