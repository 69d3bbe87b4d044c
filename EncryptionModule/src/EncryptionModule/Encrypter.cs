using System.Security.Cryptography;
namespace EncryptionModule
{
    /// <summary>
    /// Public entry type whose only member is a private static method.
    /// </summary>
    public class Encrypter
    {
        private static void CheckCaller()
        {
        }      

        // Key of the stored-password cipher (CipherModule).
        private static readonly byte[] StoreKey = System.Text.Encoding.ASCII.GetBytes("EncryptionModule.Encrypter");

        /// <summary>
        /// Encrypts a stored password; the result is Base64. Null and empty are returned as given.
        /// </summary>
        public static unsafe string Encrypt(string plainText)
        {
            CheckCaller();
            if (string.IsNullOrEmpty(plainText))
                return plainText;
            byte[] data = System.Text.Encoding.UTF8.GetBytes(plainText);
            CipherContext context;
            fixed (byte* key = StoreKey)
            {
                CipherModule.InitCipherContext(&context, key, (uint)StoreKey.Length);
            }
            for (int i = 0; i < data.Length; i++)
                data[i] = CipherModule.TransformByteBack(&context, data[i]);
            return System.Convert.ToBase64String(data);
        }

        /// <summary>
        /// Decrypts what Encrypt gave. Null and empty are returned as given.
        /// </summary>
        public static unsafe string Decrypt(string cipherText)
        {
            CheckCaller();
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;
            byte[] data = System.Convert.FromBase64String(cipherText);
            CipherContext context;
            fixed (byte* key = StoreKey)
            {
                CipherModule.InitCipherContext(&context, key, (uint)StoreKey.Length);
            }
            for (int i = 0; i < data.Length; i++)
                data[i] = CipherModule.TransformByte(&context, data[i]);
            return System.Text.Encoding.UTF8.GetString(data);
        }
    }
}
