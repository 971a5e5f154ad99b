/*
 * Converts float arrays to raw bytes and back with Buffer.BlockCopy, keeping the machine's byte
 * order.
 */
using System;

namespace ETModel
{
    /// <summary>
    /// Audio samples as bytes, four a float.
    /// </summary>
    public static class ByteHelper
    {
        public static byte[] ToBytes(this float[] floats)
        {
            byte[] bytes = new byte[floats.Length * 4];
            Buffer.BlockCopy(floats, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        public static float[] ToFloats(this byte[] bytes)
        {
            // Integer division drops any tail that is not a whole float. For example, 10 bytes
            // give 2 floats and the last 2 bytes are ignored.
            float[] floats = new float[bytes.Length / 4];
            Buffer.BlockCopy(bytes, 0, floats, 0, floats.Length * 4);
            return floats;
        }
    }
}
