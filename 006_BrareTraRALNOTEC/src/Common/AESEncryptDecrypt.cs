using System;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.Common
{

    /// <summary>
    /// For backwards compatibility with old BrareTra SPC components, PA Appliance application user passwords are encrypted in SQL Server using old .NET basic
    /// encryption classes and python 2.6 implementation of AES-CTR.
    /// While this has proven to work, if we are to upgrade to new versions of IIS using more modern encryption frameworks this will need to be refactored.  
    /// </summary>
    internal sealed class AESEncryptDecrypt
    {

        /// <summary>
        /// Turns plain text into bytes before encryption and turns bytes back into text after
        /// decryption. Both directions must use the same encoding.
        /// </summary>
        private System.Text.Encoding mEncoding;

        /// <summary>
        /// Encryption key passed to the constructor.
        /// </summary>
        private string mKey;

        /// <summary>
        /// Second key passed to the constructor, kept apart from the encryption key.
        /// </summary>
        private string mMacKey;

        /// <summary>
        /// 128 bits is 16 bytes.
        /// </summary>
        private static readonly int InitialVectorBits = 128;

        /// <summary>
        /// 256 bits is 32 bytes.
        /// </summary>
        private static readonly int mKeySizeBits = 256;

        private static readonly int mKeyMacBits = 64;

        private static readonly int saltSize = 10000;

        /// <summary>
        /// Constructor using specified encoding to encode plain text before encryption
        /// </summary>
        /// <param name="encoding">Encoding to use for initializing a plain text character string as byte array prior to encryption/decryption</param>
        public AESEncryptDecrypt(Encoding encoding, string key, string macKey)
        {
        }

        /// <summary>
        /// Encrypt plain text string
        /// </summary>
        /// <param name="plain">Plain text string to encrypt</param>
        /// <returns>Hex encoded encrypted bytes</returns>
        public string Encrypt(string plain)
        {
            return null;
        }

        /// <summary>
        /// Encrypt plain text string
        /// </summary>
        /// <param name="plain">Plain text string to encrypt</param>
        /// <returns>Base64 encoded encrypted bytes</returns>
        public byte[] EncryptBytes(string plain)
        {
            return null;
        }

        /// <summary>
        /// Decrypt encrypted hex char encoded byte array to char string
        /// </summary>
        /// <param name="bytes">Hex char encoded byte array to decrypt</param>
        /// <returns>Decrypted plain text</returns>
        public string Decrypt(byte[] bytes)
        {
            return null;
        }

        /// <summary>
        /// Decrypt encrypted base64 char encoded byte array to char string
        /// </summary>
        /// <param name="cipher">Base64 char encoded byte array to decrypt</param>
        /// <returns>Decrypted plain text</returns>
        public string Decrypt(string cipher)
        {
            return null;
        }

        /// <summary>
        /// Decrypt encrypted AES byte array to byte array
        /// </summary>
        /// <param name="encrypted">Byte array to decrypt</param>
        /// <returns>Decrypted bytes</returns>
        public byte[] DecryptBytes(byte[] encrypted)
        {
            return null;
        }
    }
}
