// Stand-in for the Unity engine: screen capture into a texture, PNG encoding and upload forms. No
// renderer runs here, so the screen reads as black.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 720;

        public static int height => 1280;
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = Math.Min((int)source.width, width - destX), h = Math.Min((int)source.height, height - destY);
            for (int y = 0; y < h; y++)
            {
                Array.Clear(pixels, ((destY + y) * width + destX) * 3, w * 3);
            }
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                // Rows go bottom up in the texture, top down in the file; each starts with filter 0.
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 3, width * 3);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            var bytes = new byte[data.Length + 12];
            BigEndian(bytes, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, bytes, 4);
            data.CopyTo(bytes, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= bytes[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
                }
            }
            BigEndian(bytes, data.Length + 8, ~crc);
            png.Write(bytes);
        }

        static void BigEndian(byte[] bytes, int at, uint value)
        {
            for (int i = 0; i < 4; i++)
            {
                bytes[at + i] = (byte)(value >> (24 - 8 * i));
            }
        }
    }

    public class WWWForm
    {
        readonly List<byte> body = new List<byte>();

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            body.AddRange(Encoding.UTF8.GetBytes("--form\r\nContent-Disposition: form-data; name=\"" + fieldName + "\"; filename=\"" + fileName + "\"\r\n\r\n"));
            body.AddRange(contents);
            body.AddRange(Encoding.UTF8.GetBytes("\r\n"));
        }

        public byte[] data => body.ToArray();
    }
}
