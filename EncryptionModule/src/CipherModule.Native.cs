using System.Runtime.InteropServices;

// The native half of CipherModule (its key-setup thunk and the cipher state types), written in C#.
// The state is the 256-byte card deck followed by the five index bytes that CipherModule addresses
// at RotorOffset .. LastCipherOffset.
[StructLayout(LayoutKind.Sequential, Size = 261)]
internal unsafe struct CipherState
{
    public fixed byte Cards[261];
}

[StructLayout(LayoutKind.Sequential, Size = 261)]
internal unsafe struct CipherContext
{
    public CipherState State;
}

internal partial class CipherModule
{
    internal const int DeckSize = 256;

    /// <summary>
    /// Key setup: shuffles the deck with the key-driven random bytes, then takes the indices from it.
    /// </summary>
    internal unsafe static void SetupKey(CipherState* state, byte* userKey, uint keyLength)
    {
        byte* cards = (byte*)state;
        for (int i = 0; i < DeckSize; i++)
        {
            cards[i] = (byte)i;
        }

        byte runningSum = 0;
        uint keyPosition = 0;
        // Card 0 would swap with itself: the loop stops at 1.
        for (int i = DeckSize - 1; i > 0; i--)
        {
            byte toSwap = NextRandomByte(state, (uint)i, userKey, (byte)keyLength, &runningSum, &keyPosition);
            SwapBytes(&cards[i], &cards[toSwap]);
        }

        cards[RotorOffset] = cards[1];
        cards[RatchetOffset] = cards[3];
        cards[AvalancheOffset] = cards[5];
        cards[LastPlainOffset] = cards[7];
        cards[LastCipherOffset] = cards[runningSum];
    }

    /// <summary>
    /// The inverse of TransformByte: same keystream, the feedback bytes taken the other way round.
    /// </summary>
    internal unsafe static byte TransformByteBack(CipherContext* context, byte input)
    {
        byte* cards = (byte*)context;
        AdvanceCipherState((CipherState*)context);
        cards[LastCipherOffset] = (byte)(input
            ^ cards[(cards[cards[RatchetOffset]] + cards[cards[RotorOffset]]) & 255]
            ^ cards[cards[(cards[cards[LastPlainOffset]] + cards[cards[LastCipherOffset]] + cards[cards[AvalancheOffset]]) & 255]]);
        cards[LastPlainOffset] = input;
        return cards[LastCipherOffset];
    }
}
