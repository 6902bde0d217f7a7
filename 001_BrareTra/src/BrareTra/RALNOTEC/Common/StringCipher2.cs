/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV derived by Rfc2898DeriveBytes
 * from a fixed passphrase and salt, so Decrypt reverses Encrypt in any process. Text passes to
 * bytes and back through ConvertHelper.
 */
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace BrareTra.RALNOTEC.Common
{
    internal abstract class StringCipher2
    {	
        public static string Decrypt(string toDecrypt)
        {
            SymmetricAlgorithm alg = GetAlgorithm();
            // The default instance's key and IV lengths set how many bytes are derived for each;
            // its own generated key and IV are not used.
            ICryptoTransform decryptor = alg.CreateDecryptor(GetKeyBytes(alg.Key.Length), GetKeyBytes(alg.IV.Length));
            return ConvertHelper.BytesAsString(Transform(ConvertHelper.StringAsBytes(toDecrypt), decryptor));
        }

        public static string Encrypt(string toEncrypt)
        {
            SymmetricAlgorithm alg = GetAlgorithm();
            ICryptoTransform encryptor = alg.CreateEncryptor(GetKeyBytes(alg.Key.Length), GetKeyBytes(alg.IV.Length));
            return ConvertHelper.BytesAsString(Transform(ConvertHelper.StringAsBytes(toEncrypt), encryptor));
        }
		
	    private static SymmetricAlgorithm GetAlgorithm()
	    {
		    return Rijndael.Create();
	    }
	
	    private static byte[] GetKeyBytes(int length)
	    {
		    // Derive the same bytes on every call so that encrypted text can be decrypted again
		    Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes("KEY_PHRASE_PLACEHOLDER", Encoding.UTF8.GetBytes("KEY_SALT_PLACEHOLDER"));
		    return deriveBytes.GetBytes(length);
	    }

        private static byte[] Transform(byte[] data, ICryptoTransform transform)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);

            cs.Write(data, 0, data.Length);
            // Closing the CryptoStream flushes the final padded block; reading ms before this
            // would miss it, and ToArray still works on a closed MemoryStream.
            cs.Close();
            return ms.ToArray();
        }
    }
}
