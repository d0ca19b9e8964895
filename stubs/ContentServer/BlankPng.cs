// Stand-in for the app's content server: the blank picture it answers for every /img/... path.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ContentServer
{
    /// <summary>A small opaque white PNG, built once in code (no image files in the data).</summary>
    public static class BlankPng
    {
        public const int Size = 16;

        public static readonly byte[] Bytes = Build(Size, Size);

        static byte[] Build(int width, int height)
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);

            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;   // bit depth
            header[9] = 2;   // colour type: RGB
            WriteChunk(png, "IHDR", header);

            // Each row: filter byte 0, then white RGB pixels.
            var raw = new byte[height * (1 + width * 3)];
            for (int y = 0; y < height; y++)
            {
                int row = y * (1 + width * 3);
                raw[row] = 0;
                for (int i = 1; i <= width * 3; i++)
                    raw[row + i] = 0xFF;
            }
            var compressed = new MemoryStream();
            using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true))
                z.Write(raw, 0, raw.Length);
            WriteChunk(png, "IDAT", compressed.ToArray());

            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            s.Write(typeBytes, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(typeBytes, 0xFFFFFFFFu);
            crc = Crc(data, crc) ^ 0xFFFFFFFFu;
            var crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)crc);
            s.Write(crcBytes, 0, 4);
        }

        static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static uint Crc(byte[] data, uint crc)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }
    }
}
