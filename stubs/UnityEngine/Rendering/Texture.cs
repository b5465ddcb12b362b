// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and TextureFormat (Unity engine): sizes and a
// pixel array are kept; PNG encoding and decoding are real (8-bit RGBA/RGB), nothing is drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color32[] pixels;

        // For blank placeholders made by the engine.
        private Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// textureFormat and mipChain are ignored here: the pixels are always kept as full 8-bit
        /// RGBA, while Unity stores them in the chosen format and can build mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) => Resize(width, height);

        private void Resize(int w, int h)
        {
            width = Math.Max(0, w);
            height = Math.Max(0, h);
            pixels = new Color32[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            pixels[y * width + x] = color;
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        // Nothing is ever drawn, so the active render target holds clear pixels.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    SetPixel(destX + i, destY + j, Color.clear);
        }

        public byte[] EncodeToPNG() => Png.Encode(width, height, pixels);

        /// <summary>
        /// Only 8-bit, non-interlaced RGB or RGBA PNG data loads here. Any other data returns false
        /// and leaves the texture as it was, and that includes JPG, which Unity also decodes.
        /// markNonReadable is ignored.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (!Png.TryDecode(data, out int w, out int h, out Color32[] decoded))
                return false;
            width = w;
            height = h;
            pixels = decoded;
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        // For blank placeholders made by the engine.
        private RenderTexture() : this(256, 256, 24) { }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    // A small PNG writer/reader: 8-bit RGBA out; 8-bit RGB or RGBA in (non-interlaced).
    internal static class Png
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static byte[] Encode(int w, int h, Color32[] px)
        {
            var raw = new MemoryStream();
            // PNG rows run top to bottom; Unity's pixel rows run bottom to top.
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    Color32 c = px[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }

            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                raw.WriteTo(zs);

            var png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            var ihdr = new byte[13];
            WriteInt(ihdr, 0, w);
            WriteInt(ihdr, 4, h);
            ihdr[8] = 8;   // bit depth
            ihdr[9] = 6;   // RGBA
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public static bool TryDecode(byte[] data, out int w, out int h, out Color32[] pixels)
        {
            w = h = 0;
            pixels = null;
            if (data == null || data.Length < 8) return false;
            for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;

            int pos = 8, colorType = -1, bitDepth = 0, interlace = 0;
            var idat = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int len = ReadInt(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int start = pos + 8;
                if (len < 0 || start + len > data.Length) return false;
                if (type == "IHDR")
                {
                    w = ReadInt(data, start);
                    h = ReadInt(data, start + 4);
                    bitDepth = data[start + 8];
                    colorType = data[start + 9];
                    interlace = data[start + 12];
                }
                else if (type == "IDAT") idat.Write(data, start, len);
                else if (type == "IEND") break;
                pos = start + len + 4;
            }

            int bpp = colorType == 6 ? 4 : colorType == 2 ? 3 : 0;
            if (w <= 0 || h <= 0 || bitDepth != 8 || bpp == 0 || interlace != 0) return false;

            byte[] raw;
            try
            {
                idat.Position = 0;
                var outStream = new MemoryStream();
                using (var zs = new ZLibStream(idat, CompressionMode.Decompress))
                    zs.CopyTo(outStream);
                raw = outStream.ToArray();
            }
            catch (InvalidDataException) { return false; }

            int stride = w * bpp;
            if (raw.Length < h * (stride + 1)) return false;
            var prev = new byte[stride];
            var cur = new byte[stride];
            pixels = new Color32[w * h];
            for (int row = 0; row < h; row++)
            {
                int f = raw[row * (stride + 1)];
                Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int add = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : 0;
                    cur[i] = (byte)(cur[i] + add);
                }
                int y = h - 1 - row;
                for (int x = 0; x < w; x++)
                {
                    int o = x * bpp;
                    pixels[y * w + x] = new Color32(cur[o], cur[o + 1], cur[o + 2], bpp == 4 ? cur[o + 3] : (byte)255);
                }
                var t = prev; prev = cur; cur = t;
            }
            return true;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        private static void Chunk(Stream s, string type, byte[] body)
        {
            var head = new byte[8];
            WriteInt(head, 0, body.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(body, 0, body.Length);
            uint crc = Crc(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc(body, 0, body.Length, crc) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            WriteInt(tail, 0, (int)crc);
            s.Write(tail, 0, 4);
        }

        private static uint Crc(byte[] buf, int off, int len, uint crc)
        {
            for (int i = off; i < off + len; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }

        private static void WriteInt(byte[] b, int o, int v)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }

        private static int ReadInt(byte[] b, int o) => (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3];
    }
}
