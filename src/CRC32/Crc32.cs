using System.IO;

namespace CRC32
{
    /// <summary>
    /// CRC-32 (IEEE 802.3: reflected polynomial 0xEDB88320, initial value and final xor 0xFFFFFFFF).
    /// </summary>
    public class Crc32
    {
        private static readonly uint[] mTable = MakeTable();

        private static uint[] MakeTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; ++i)
            {
                uint c = i;
                for (int k = 0; k < 8; ++k)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }

        /// <summary>
        /// NetworkManager passes a message body just serialized, so positioned at its end: the
        /// whole content is hashed from the start and the position is put back. A null stream
        /// (the caller's header-only branch) gives 0.
        /// </summary>
        public static uint GetStreamCRC32(Stream stream)
        {
            if (stream == null)
            {
                return 0;
            }
            long position = stream.Position;
            stream.Position = 0;
            uint crc = 0xFFFFFFFF;
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                crc = mTable[(crc ^ (uint)b) & 0xFF] ^ (crc >> 8);
            }
            stream.Position = position;
            return crc ^ 0xFFFFFFFF;
        }
    }
}
