using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Utils.Service
{
    public static class Crypto
    {
        // Data protection for some secure info
        // Is case of text password

        /// <summary>
        /// Prepare password as hashed string with fixed length
        /// </summary>
        /// <param name="text">Password to store (clear text)</param>
        /// <returns></returns>
        public static string Sha256Encode(string text)
        {
            // The result is the hash bytes read as UTF-16 text, so its length is fixed whatever
            // the input length.
            SHA256Managed crypt = new SHA256Managed();
            byte[] crypto = crypt.ComputeHash(Encoding.Unicode.GetBytes(text));
            return Encoding.Unicode.GetString(crypto);
        }
        /// <summary>
        /// Encryption of the byte array
        /// </summary>
        /// <param name="clearTextBytes">Source array of bytes</param>
        /// <param name="key16">16-bytes help key</param>
        /// <param name="key32">32-bytes main key</param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] clearTextBytes, string key16, string key32)
        {
            // Uses the platform's default symmetric algorithm, and Decrypt must get the same one.
            // The key and IV bytes must be lengths that algorithm accepts, or CreateEncryptor
            // throws.
            SymmetricAlgorithm alg = SymmetricAlgorithm.Create();
            MemoryStream ms = new MemoryStream();

            // ASCII is used, so one byte per character: key16 gives 16 bytes and key32 gives 32
            // bytes only for plain ASCII text.
            byte[] keyIV = ASCIIEncoding.ASCII.GetBytes(key16);
            byte[] keyB = ASCIIEncoding.ASCII.GetBytes(key32);

            CryptoStream cs = new CryptoStream(ms,
                alg.CreateEncryptor(keyB, keyIV), CryptoStreamMode.Write);
            cs.Write(clearTextBytes, 0, clearTextBytes.Length);

            // Closing writes the final padded block; reading ms before this would miss it.
            cs.Close();

            return ms.ToArray();
        }
        /// <summary>
        /// Decryption of the byte array
        /// </summary>
        /// <param name="encryptedTextBytes">Source array of encrypted bytes</param>
        /// <param name="key16">16-bytes help key</param>
        /// <param name="key32">32-bytes main key</param>
        /// <returns></returns>
        public static byte[] Decrypt(byte[] encryptedTextBytes, string key16, string key32)
        {
            MemoryStream ms = new MemoryStream();
            SymmetricAlgorithm alg = SymmetricAlgorithm.Create();

            byte[] keyIV = ASCIIEncoding.ASCII.GetBytes(key16);
            byte[] keyB = ASCIIEncoding.ASCII.GetBytes(key32);

            CryptoStream cs = new CryptoStream(ms,
                alg.CreateDecryptor(keyB, keyIV), CryptoStreamMode.Write);

            cs.Write(encryptedTextBytes, 0, encryptedTextBytes.Length);
            // Closing strips and checks the padding, so data or keys that do not match throw here.
            cs.Close();

            return ms.ToArray();
        }
    }
}
