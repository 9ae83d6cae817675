using System.Security;

namespace DataEncapsulator
{
    class NativeMethods
    {
        /// <summary>
        /// Packs each byte pair into one short, little endian; an odd last byte becomes the low byte of the last short.
        /// </summary>
        public static short[] Bytes2Shorts(byte[] bytes)
        {
            short[] shorts = new short[(bytes.Length + 1) / 2];
            System.Buffer.BlockCopy(bytes, 0, shorts, 0, bytes.Length);
            return shorts;
        }
    }
}
