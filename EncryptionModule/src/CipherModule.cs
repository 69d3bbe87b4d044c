/*
 * Provides two families of password-based string ciphers and a byte-level stream transform over a
 * raw state block. The string methods turn a passphrase and ASCII salt into a Rijndael CBC key,
 * either through Rfc2898DeriveBytes or through PasswordDeriveBytes, and exchange UTF-8 text as
 * Base64. Each Encrypt method pairs only with the Decrypt method of the same family, since the two
 * derivers give different keys. The unsafe methods treat a context as a 256-byte table followed by
 * five one-byte cursors. TransformByte calls AdvanceCipherState before each byte, so the state
 * must first be set up through InitCipherContext.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal partial class CipherModule
{
    /// <summary>
    /// Byte positions of the cursors stored just past the 256-entry table. A cursor is a byte, so
    /// using it as a table index always lands in 0–255.
    /// </summary>
    private const int RotorOffset = 256;
    private const int RatchetOffset = 257;
    private const int AvalancheOffset = 258;
    private const int LastPlainOffset = 259;
    private const int LastCipherOffset = 260;

    /// <summary>
    /// Null or empty text comes back unchanged. The key is keySize/8 bytes, so 256 gives 32. The IV
    /// string's ASCII bytes must match Rijndael's 16-byte default block.
    /// </summary>
    internal static string EncryptRfc2898(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
    {
        if (string.IsNullOrEmpty(plainText))
        {
            return plainText;
        }

        byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
        byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
        byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
        Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, saltBytes, passwordIterations);
        byte[] keyBytes = password.GetBytes(keySize / 8);
        RijndaelManaged cipher = new RijndaelManaged();
        cipher.Mode = CipherMode.CBC;
        ICryptoTransform encryptor = cipher.CreateEncryptor(keyBytes, initVectorBytes);
        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
        // Writes the final padded block; without it the last partial block would be missing from
        // the array.
        cryptoStream.FlushFinalBlock();
        byte[] cipherBytes = memoryStream.ToArray();
        memoryStream.Close();
        cryptoStream.Close();
        return Convert.ToBase64String(cipherBytes);
    }

    /// <summary>
    /// Reverses EncryptRfc2898 with the same passphrase, salt, iterations, IV and keySize;
    /// different values give a padding error or different text.
    /// </summary>
    internal static string DecryptRfc2898(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
    {
        if (string.IsNullOrEmpty(cipherText))
        {
            return cipherText;
        }

        byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
        byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
        byte[] cipherBytes = Convert.FromBase64String(cipherText);
        Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, saltBytes, passwordIterations);
        byte[] keyBytes = password.GetBytes(keySize / 8);
        RijndaelManaged cipher = new RijndaelManaged();
        cipher.Mode = CipherMode.CBC;
        ICryptoTransform decryptor = cipher.CreateDecryptor(keyBytes, initVectorBytes);
        MemoryStream memoryStream = new MemoryStream(cipherBytes);
        CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
        // CBC output with padding is never shorter than its plaintext, so the ciphertext length is
        // enough room.
        byte[] plainBytes = new byte[cipherBytes.Length];
        int bytesRead = 0;
        int chunk;
        // Read may return fewer bytes than asked for, so it loops until it returns 0.
        while ((chunk = cryptoStream.Read(plainBytes, bytesRead, plainBytes.Length - bytesRead)) > 0)
        {
            bytesRead += chunk;
        }
        memoryStream.Close();
        cryptoStream.Close();
        return Encoding.UTF8.GetString(plainBytes, 0, bytesRead);
    }

    /// <summary>
    /// Same steps as EncryptRfc2898, but PasswordDeriveBytes uses hashAlgorithm when deriving the
    /// key.
    /// </summary>
    internal static string EncryptWithPasswordDerive(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
    {
        if (string.IsNullOrEmpty(plainText))
        {
            return plainText;
        }

        byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
        byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
        byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
        PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltBytes, hashAlgorithm, passwordIterations);
        byte[] keyBytes = password.GetBytes(keySize / 8);
        RijndaelManaged cipher = new RijndaelManaged();
        cipher.Mode = CipherMode.CBC;
        ICryptoTransform encryptor = cipher.CreateEncryptor(keyBytes, initVectorBytes);
        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
        cryptoStream.FlushFinalBlock();
        byte[] cipherBytes = memoryStream.ToArray();
        memoryStream.Close();
        cryptoStream.Close();
        return Convert.ToBase64String(cipherBytes);
    }

    /// <summary>
    /// Decrypts only text made by EncryptWithPasswordDerive with identical parameters.
    /// </summary>
    internal static string DecryptWithPasswordDerive(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
    {
        if (string.IsNullOrEmpty(cipherText))
        {
            return cipherText;
        }

        byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
        byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
        byte[] cipherBytes = Convert.FromBase64String(cipherText);
        PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltBytes, hashAlgorithm, passwordIterations);
        byte[] keyBytes = password.GetBytes(keySize / 8);
        RijndaelManaged cipher = new RijndaelManaged();
        cipher.Mode = CipherMode.CBC;
        ICryptoTransform decryptor = cipher.CreateDecryptor(keyBytes, initVectorBytes);
        MemoryStream memoryStream = new MemoryStream(cipherBytes);
        CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
        byte[] plainBytes = new byte[cipherBytes.Length];
        int bytesRead = 0;
        int chunk;
        while ((chunk = cryptoStream.Read(plainBytes, bytesRead, plainBytes.Length - bytesRead)) > 0)
        {
            bytesRead += chunk;
        }
        memoryStream.Close();
        cryptoStream.Close();
        return Encoding.UTF8.GetString(plainBytes, 0, bytesRead);
    }

    /// <summary>
    /// Permutes the table in place, driven by the cursors. Because the arithmetic is on bytes it
    /// wraps mod 256: a rotor of 255 becomes 0.
    /// </summary>
    internal unsafe static void AdvanceCipherState(CipherState* state)
    {
        byte* cards = (byte*)state;
        // Saved first because the next lines overwrite that entry before the final swap.
        byte swap = cards[cards[LastCipherOffset]];
        cards[RatchetOffset] += cards[cards[RotorOffset]];
        cards[RotorOffset]++;
        // Rotates four table entries through the ratchet, last-plain and rotor slots. The old
        // value at the last-cipher slot ends up at the rotor slot.
        cards[cards[LastCipherOffset]] = cards[cards[RatchetOffset]];
        cards[cards[RatchetOffset]] = cards[cards[LastPlainOffset]];
        cards[cards[LastPlainOffset]] = cards[cards[RotorOffset]];
        cards[cards[RotorOffset]] = swap;
        cards[AvalancheOffset] += cards[swap];
    }

    /// <summary>
    /// Draws key-driven bytes until one is at most limit. mask is the smallest 2^k−1 not below
    /// limit, so limit 10 gives mask 15 and about two tries in three succeed.
    /// </summary>
    internal unsafe static byte NextRandomByte(CipherState* state, uint limit, byte* userKey, byte keySize, byte* runningSum, uint* keyPosition)
    {
        byte* cards = (byte*)state;
        uint value;
        uint retries = 0u;
        uint mask = 1u;
        while (mask < limit)
        {
            mask = (mask << 1) + 1u;
        }

        do
        {
            *runningSum = (byte)(cards[*runningSum] + userKey[*keyPosition]);
            *keyPosition = *keyPosition + 1u;
            // At the end of the key the position wraps to 0 and keySize is added to the running
            // sum, so later passes over the key differ.
            if (*keyPosition >= keySize)
            {
                *keyPosition = 0u;
                *runningSum = (byte)(*runningSum + keySize);
            }

            value = mask & *runningSum;
            retries++;
            // After twelve tries the value is reduced mod limit, which ends the loop with a result
            // below limit.
            if (retries > 11u)
            {
                value %= limit;
            }
        }
        while (value > limit);

        return (byte)value;
    }

    /// <summary>
    /// Sets up the block through SetupKey and returns the same pointer, so the call can be chained.
    /// </summary>
    internal unsafe static CipherContext* InitCipherContext(CipherContext* context, byte* userKey, uint keyLength)
    {
        SetupKey((CipherState*)context, userKey, keyLength);
        return context;
    }

    /// <summary>
    /// Mixes each output from the input, the previous input and the previous output, so the bytes
    /// must go through in order.
    /// </summary>
    internal unsafe static byte TransformByte(CipherContext* context, byte input)
    {
        byte* cards = (byte*)context;
        AdvanceCipherState((CipherState*)context);
        cards[LastPlainOffset] = (byte)(input
            ^ cards[(cards[cards[RatchetOffset]] + cards[cards[RotorOffset]]) & 255]
            ^ cards[cards[(cards[cards[LastPlainOffset]] + cards[cards[LastCipherOffset]] + cards[cards[AvalancheOffset]]) & 255]]);
        // The input is kept at the last-cipher slot and the output at the last-plain slot, and
        // both feed the next call.
        cards[LastCipherOffset] = input;
        return cards[LastPlainOffset];
    }

    /// <summary>
    /// Does nothing when both pointers are the same address.
    /// </summary>
    internal unsafe static void SwapBytes(byte* _Left, byte* _Right)
    {
        if (_Left != _Right)
        {
            byte temp = *_Left;
            *_Left = *_Right;
            *_Right = temp;
        }
    }
}
