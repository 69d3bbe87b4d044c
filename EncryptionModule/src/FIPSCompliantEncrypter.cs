using System;
using System.Text;
using System.Security.Cryptography;

internal class FIPSCompliantEncrypter
{
    static string m_lockVar = null;
    /// <summary>
    /// The key pair is created once per process and never persisted, so protected text only
    /// decrypts in the same process that produced it.
    /// </summary>
    static RSACryptoServiceProvider m_rsa = new RSACryptoServiceProvider();

    public static string SetData(string plainText)
    {
        string retVal = null;
        byte[] unencryptedData = null;
        byte[] encryptedData = null;
        string encryptedText = null;

        // Null and empty are returned as given, never encrypted.
        if (string.IsNullOrEmpty(plainText))
        {
            retVal = plainText;
        }
        else
        {            
            unencryptedData = System.Text.Encoding.UTF8.GetBytes(plainText);

            // False selects PKCS#1 v1.5 padding; input must fit the key, for example at most 117
            // UTF-8 bytes with a 1024-bit key.
            encryptedData = m_rsa.Encrypt(unencryptedData, false);

            encryptedText = System.Convert.ToBase64String(encryptedData);

            retVal = encryptedText;
        }

        return retVal;
    }

    public static string GetData(string cipherText)
    {
        string retVal = null;
        byte[] unencryptedData = null;
        byte[] encryptedData = null;
        string decryptedText = null;

        if (string.IsNullOrEmpty(cipherText))
        {
            retVal = cipherText;
        }
        else
        {
            // Malformed Base64 throws FormatException; a foreign ciphertext throws
            // CryptographicException.
            encryptedData = System.Convert.FromBase64String(cipherText);

            unencryptedData = m_rsa.Decrypt(encryptedData, false);

            decryptedText = System.Text.Encoding.UTF8.GetString(unencryptedData);

            retVal = decryptedText;
        }

        return retVal;
    }
}
