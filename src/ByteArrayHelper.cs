using System;

namespace ApacheHBaseConnector
{
    internal static class ByteArrayHelper
    {
        internal static void CopyBytes(byte[] source, int sourceOffset, byte[] destination, int destinationOffset, int length)
        {
            if (length > 12)
            {
                Buffer.BlockCopy(source, sourceOffset, destination, destinationOffset, length);
            }
            else
            {
                int end = sourceOffset + length;
                for (int i = sourceOffset; i < end; i++)
                {
                    destination[destinationOffset++] = source[i];
                }
            }
        }

        internal static void ReverseBytes(byte[] bytes)
        {
            int left = 0;
            int right = bytes.Length - 1;
            while (left < right)
            {
                byte tmp = bytes[left];
                bytes[left] = bytes[right];
                bytes[right] = tmp;
                left++;
                right--;
            }
        }
    }
}
