using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.Common
{
    /*
     * This class performs, using our predefined key, and a random IV, AES encryption with PKCS7 padding to encrypt and decrypt
     * any given string. It also performs HMAC signing to provide message integrity for data encrypted in this way.
     * During decryption, messages that cannot be authenticated by their HMACs are discarded.
     */
    internal sealed class AES
    {
        private Encoding encoding;
        private string key;
        private string macKey;

        private static readonly int AESBitCount = 128;
        private static readonly int HMACBitCount = 256;
        private static readonly int IVBitCount = 64;
        private static readonly int PBKDF2Iterations = 10000;

        public AES(Encoding encoding, string key, string macKey)
        {
	        this.encoding = encoding;
	        this.key = key; this.macKey = macKey;
        }

        public string Encrypt(string plain)
        {
	        return Convert.ToBase64String(EncryptBytes(plain));
        }

        public byte[] EncryptBytes(string plain)
        {
	        byte[] plainBytes = encoding.GetBytes(plain);

	        // Layout is 32-byte HMAC, then 16-byte IV, then ciphertext. PKCS7 always adds 1 to 16
	        // bytes, so a 20-byte input gives 32 + 16 + 32 = 80 bytes.
	        byte[] encrypted = new byte[16 + HMACBitCount / 8 + (plainBytes.Length / 16 + 1) * 16];
	        using(MemoryStream ms = new MemoryStream(encrypted)) {
		        // Zeros fill the HMAC and IV slots so the CryptoStream writes ciphertext starting
		        // at offset 48.
		        ms.Write(new byte[16 + HMACBitCount / 8], 0, 16 + HMACBitCount / 8); // write dummy data so that we can seek the stream to the right place

		        using (RijndaelManaged cipher = new RijndaelManaged())
		        using (Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(key, new byte[IVBitCount / 8], PBKDF2Iterations))
		        {
			        cipher.KeySize = AESBitCount;
			        cipher.BlockSize = 128;
			        cipher.Padding = PaddingMode.PKCS7;
			        cipher.Mode = CipherMode.CBC;
			        cipher.Key = keyBytes.GetBytes(AESBitCount / 8);
			        // GenerateIV must run before CreateEncryptor so the IV copied below is the one
			        // actually used.
			        cipher.GenerateIV();

			        // write full encrypted text to end of array
			        using (CryptoStream cs = new CryptoStream(ms, cipher.CreateEncryptor(), CryptoStreamMode.Write))
			        {
				        cs.Write(plainBytes, 0, plainBytes.Length);
				        // Closing the CryptoStream also closes ms, so all writes into encrypted
				        // must finish before the copies below.
				        cs.FlushFinalBlock();
			        }

			        // copy IV behind the HMAC
			        Buffer.BlockCopy(cipher.IV, 0, encrypted, HMACBitCount / 8, 16);
		        }

		        // add HMAC hash
		        // std. HMAC-SHA256 uses key size of 256 bits and 64-byte block size, both equal to hash size
		        using (HMACSHA256 hmac = new HMACSHA256(encoding.GetBytes(macKey)))
		        {
			        // The MAC covers IV plus ciphertext (everything after the first 32 bytes); the
			        // decrypt side must hash the same range.
			        byte[] hashOver = new byte[encrypted.Length - 32];
			        Buffer.BlockCopy(encrypted, 32, hashOver, 0, hashOver.Length);
			        hmac.TransformFinalBlock(hashOver, 0, hashOver.Length);
			        Buffer.BlockCopy(hmac.Hash, 0, encrypted, 0, hmac.Hash.Length);
		        }
	        }
	        return encrypted;
        }

        public string Decrypt(byte[] bytes)
        {
	        return encoding.GetString(DecryptBytes(bytes));
        }

        public string Decrypt(string cipher)
        {
	        return Decrypt(Convert.FromBase64String(cipher));
        }

        public byte[] DecryptBytes(byte[] encrypted)
        {
	        // create an AES cipher, with our PBKDF2-derived key and IV, perform HMAC, then decrypt
	        using (MemoryStream decryptStream = new MemoryStream())
	        using (RijndaelManaged cipher = new RijndaelManaged())
	        using (Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(key, new byte[IVBitCount / 8], PBKDF2Iterations))
	        {
		        // cipher text is encrypted with AES, includes the IV + HMAC, so needs to be separated out first
		        byte[] iv = new byte[16];
		        byte[] hmac = new byte[32];
		        // Input shorter than 48 bytes throws ArgumentException here rather than
		        // CryptographicException.
		        Buffer.BlockCopy(encrypted, 0, hmac, 0, 32);
		        Buffer.BlockCopy(encrypted, 32, iv, 0, 16);

		        byte[] hashStart = new byte[encrypted.Length - 32];
		        Buffer.BlockCopy(encrypted, 32, hashStart, 0, encrypted.Length - 32);

		        // verify HMAC
		        using (HMACSHA256 sha256 = new HMACSHA256(encoding.GetBytes(macKey))) {
			        sha256.TransformFinalBlock(hashStart, 0, hashStart.Length);
			        byte[] computed = sha256.Hash;
			        // Every byte is compared without stopping early, so the check takes the same
			        // time wherever a mismatch is, and a length mismatch is folded into diff.
			        int diff = computed.Length ^ hmac.Length;
			        for (int i = 0; i < computed.Length && i < hmac.Length; i++) {
				        diff |= computed[i] ^ hmac[i];
			        }
			        // The MAC is checked before any decryption, so tampered data never reaches the
			        // padding check.
			        if (diff != 0)
				        throw new CryptographicException("HMAC verification error.");
		        }
			
		        // set up cipher
		        cipher.KeySize = AESBitCount;
		        cipher.BlockSize = 128;
		        cipher.Padding = PaddingMode.PKCS7;
		        cipher.Mode = CipherMode.CBC;
		        cipher.Key = keyBytes.GetBytes(AESBitCount / 8);
		        cipher.IV = iv;

		        // decrypt stream
		        using (CryptoStream cs = new CryptoStream(decryptStream, cipher.CreateDecryptor(), CryptoStreamMode.Write))
			        cs.Write(encrypted, 32 + 16, encrypted.Length - 32 - 16);

		        return decryptStream.ToArray();
	        }
        }
    }
}
