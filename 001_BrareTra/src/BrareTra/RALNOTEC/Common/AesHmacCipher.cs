/*
 * Holds the text encoding, cipher key and message authentication key given to the constructor,
 * plus fixed bit sizes for the block, key and salt and a fixed iteration count.
 */
using System.Text;

namespace BrareTra.RALNOTEC.Common
{
    /// <summary>
    /// AES cipher with a message authentication key.
    /// </summary>
    internal sealed class AesHmacCipher
    {
        private Encoding _Encoding;
        private string _Key;
        private string _MacKey;

        private static readonly int BlockBitSize = 128;
        private static readonly int KeyBitSize = 256;
        private static readonly int SaltBitSize = 64;
        private static readonly int Iterations = 10000;

        public AesHmacCipher(Encoding encoding, string key, string macKey)
        {
            _Encoding = encoding;
            _Key = key;
            _MacKey = macKey;
        }
    }
}
