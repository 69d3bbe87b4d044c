using System;
using System.Text;

namespace DLib.Common
{
    public static class ByteConverter
    {
        /// <summary>
        /// Bytes are in the machine's byte order.
        /// </summary>
        public static byte[] ToByteArray(int value)
        {
            return BitConverter.GetBytes(value);
        }

        public static byte[] ToByteArray(string value)
        {
            // UTF-16 little-endian, two bytes per character: "ab" gives 4 bytes.
            return Encoding.Unicode.GetBytes(value);
        }

        public static int ToInt32(byte[] value)
        {
            // Reads the first 4 bytes; a shorter array throws.
            return BitConverter.ToInt32(value, 0);
        }
    }
}
