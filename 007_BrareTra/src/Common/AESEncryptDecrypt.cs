/*
 * Encrypts text into a self-checking byte package and reverses it. Each encryption draws a fresh
 * 16-byte random salt, runs PBKDF2 over the stored key and that salt to get an AES-256 key and IV,
 * and encrypts in CBC mode. It then computes HMAC-SHA256 over salt plus ciphertext with the
 * separate MAC key. The package is 32 MAC bytes, then 16 salt bytes, then ciphertext. DecryptBytes
 * splits that layout and checks the MAC before decrypting; the Decrypt overloads only add Base64
 * and text conversion on top.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.Common
{
    internal sealed class AESEncryptDecrypt
    {
        /// <summary>
        /// Turns plaintext into bytes and also turns macKey into the HMAC key bytes, so changing it
        /// makes packages written earlier fail the MAC check.
        /// </summary>
        private Encoding encoding;

        /// <summary>
        /// Used as the PBKDF2 password, never directly as AES key bytes; the real key and IV change
        /// with every salt.
        /// </summary>
        private string key;

        private string macKey;

        private static readonly int BlockBitSize;

        private static readonly int KeyBitSize;

        /// <summary>
        /// Halved wherever it is used: 64 / 2 = 32, the full HMAC-SHA256 output length, which is
        /// how many MAC bytes lead each package.
        /// </summary>
        private static readonly int HashBufferSize;

        private static readonly int Iterations;

        public AESEncryptDecrypt(Encoding encoding, string key, string macKey)
        {
            this.encoding = encoding;
            this.key = key;
            this.macKey = macKey;
        }
        public string Encrypt(string plain)
        {
            byte[] cipherBytes;
            byte[] plainBytes = this.encoding.GetBytes(plain);
            // A new salt per call means the same plaintext and key give a different key, IV and
            // output each time; the salt is stored in the package so DecryptBytes can derive them
            // again.
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            // These settings must match the block in DecryptBytes exactly, or decryption yields
            // garbage or a padding exception.
            using (AesManaged aesManaged = new AesManaged
            {
                KeySize = KeyBitSize,
                BlockSize = BlockBitSize,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.ISO10126
            })
            {
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(this.key, salt, Iterations);
                // Key and IV come from one PBKDF2 stream: the first 32 bytes are the key, the next
                // 16 the IV. DecryptBytes must read them in this same order.
                aesManaged.Key = rfc2898DeriveBytes.GetBytes(aesManaged.KeySize / 8);
                aesManaged.IV = rfc2898DeriveBytes.GetBytes(aesManaged.BlockSize / 8);
                ICryptoTransform transform = aesManaged.CreateEncryptor();
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                    {
                        // Closing the CryptoStream writes the final padded block, so ToArray must
                        // come after the using. ISO10126 always adds padding: 5 plaintext bytes
                        // give 16 cipher bytes, and 16 give 32.
                        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                    }
                    cipherBytes = memoryStream.ToArray();
                }
            }
            byte[] mac;
            using (HMACSHA256 hMACSHA = new HMACSHA256(this.encoding.GetBytes(this.macKey)))
            {
                // The salt is covered by the MAC along with the ciphertext, so changing either one
                // fails verification.
                byte[] macInput = new byte[16 + cipherBytes.Length];
                Buffer.BlockCopy(salt, 0, macInput, 0, 16);
                Buffer.BlockCopy(cipherBytes, 0, macInput, 16, cipherBytes.Length);
                mac = hMACSHA.ComputeHash(macInput);
            }
            // For 5 plaintext bytes: 32 + 16 + 16 = 64 bytes, which Base64 turns into 88
            // characters.
            byte[] result = new byte[HashBufferSize / 2 + 16 + cipherBytes.Length];
            Buffer.BlockCopy(mac, 0, result, 0, HashBufferSize / 2);
            Buffer.BlockCopy(salt, 0, result, HashBufferSize / 2, 16);
            Buffer.BlockCopy(cipherBytes, 0, result, HashBufferSize / 2 + 16, cipherBytes.Length);
            return Convert.ToBase64String(result);
        }
        /// <summary>
        /// Builds the same package as Encrypt but returns the raw bytes, for Decrypt(byte[]) or
        /// DecryptBytes.
        /// </summary>
        public byte[] EncryptBytes(string plain)
        {
            byte[] cipherBytes;
            byte[] plainBytes = this.encoding.GetBytes(plain);
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            using (AesManaged aesManaged = new AesManaged
            {
                KeySize = KeyBitSize,
                BlockSize = BlockBitSize,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.ISO10126
            })
            {
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(this.key, salt, Iterations);
                aesManaged.Key = rfc2898DeriveBytes.GetBytes(aesManaged.KeySize / 8);
                aesManaged.IV = rfc2898DeriveBytes.GetBytes(aesManaged.BlockSize / 8);
                ICryptoTransform transform = aesManaged.CreateEncryptor();
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                    }
                    cipherBytes = memoryStream.ToArray();
                }
            }
            byte[] mac;
            using (HMACSHA256 hMACSHA = new HMACSHA256(this.encoding.GetBytes(this.macKey)))
            {
                byte[] macInput = new byte[16 + cipherBytes.Length];
                Buffer.BlockCopy(salt, 0, macInput, 0, 16);
                Buffer.BlockCopy(cipherBytes, 0, macInput, 16, cipherBytes.Length);
                mac = hMACSHA.ComputeHash(macInput);
            }
            byte[] result = new byte[HashBufferSize / 2 + 16 + cipherBytes.Length];
            Buffer.BlockCopy(mac, 0, result, 0, HashBufferSize / 2);
            Buffer.BlockCopy(salt, 0, result, HashBufferSize / 2, 16);
            Buffer.BlockCopy(cipherBytes, 0, result, HashBufferSize / 2 + 16, cipherBytes.Length);
            return result;
        }
        /// <summary>
        /// Returns null when the MAC check fails, rather than throwing.
        /// </summary>
        public string Decrypt(byte[] bytes)
        {
            byte[] plainBytes = DecryptBytes(bytes);
            if (plainBytes != null)
            {
                return this.encoding.GetString(plainBytes);
            }
            return null;
        }
        public string Decrypt(string cipher)
        {
            // Throws FormatException on text that is not valid Base64, before any MAC check
            // happens.
            byte[] encrypted = Convert.FromBase64String(cipher);
            byte[] plainBytes = DecryptBytes(encrypted);
            if (plainBytes != null)
            {
                return this.encoding.GetString(plainBytes);
            }
            return null;
        }
        public byte[] DecryptBytes(byte[] encrypted)
        {
            byte[] mac = new byte[HashBufferSize / 2];
            byte[] salt = new byte[16];
            // Input shorter than 48 bytes gives a negative length here, and the allocation throws.
            byte[] cipherBytes = new byte[encrypted.Length - HashBufferSize / 2 - 16];
            Buffer.BlockCopy(encrypted, 0, mac, 0, HashBufferSize / 2);
            Buffer.BlockCopy(encrypted, HashBufferSize / 2, salt, 0, 16);
            Buffer.BlockCopy(encrypted, HashBufferSize / 2 + 16, cipherBytes, 0, cipherBytes.Length);
            byte[] expectedMac;
            using (HMACSHA256 hMACSHA = new HMACSHA256(this.encoding.GetBytes(this.macKey)))
            {
                byte[] macInput = new byte[16 + cipherBytes.Length];
                Buffer.BlockCopy(salt, 0, macInput, 0, 16);
                Buffer.BlockCopy(cipherBytes, 0, macInput, 16, cipherBytes.Length);
                expectedMac = hMACSHA.ComputeHash(macInput);
            }
            // A mismatch returns null before any decryption, so tampered or foreign data never
            // reaches the AES step.
            if (!expectedMac.EqualsSharedSecret(mac))
            {
                return null;
            }
            using (AesManaged aesManaged = new AesManaged
            {
                KeySize = KeyBitSize,
                BlockSize = BlockBitSize,
                Mode = CipherMode.CBC,
                Padding = PaddingMode.ISO10126
            })
            {
                Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(this.key, salt, Iterations);
                aesManaged.Key = rfc2898DeriveBytes.GetBytes(aesManaged.KeySize / 8);
                aesManaged.IV = rfc2898DeriveBytes.GetBytes(aesManaged.BlockSize / 8);
                ICryptoTransform transform = aesManaged.CreateDecryptor();
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The decryptor runs in Write mode into a MemoryStream; the padding is checked
                    // and removed when the CryptoStream is disposed.
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
                    }
                    return memoryStream.ToArray();
                }
            }
        }
        /// <summary>
        /// Runs before any instance is used, so every method sees block 128, key 256, hash buffer
        /// 64 and 10000 PBKDF2 iterations.
        /// </summary>
        static AESEncryptDecrypt()
        {
            BlockBitSize = 128;
            KeyBitSize = 256;
            HashBufferSize = 64;
            Iterations = 10000;
        }
    }
}
