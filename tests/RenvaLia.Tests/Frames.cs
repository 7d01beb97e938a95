using System;
using System.IO;
using System.IO.Compression;

namespace RenvaLia.Tests
{
    // Camera frames (640x480 grey PNG) for the host's `camera` command, drawn by ScreenScanner's rules: nine bars across
    // the sight (the centre), the first wide (3 units), the last narrow (1 unit), the seven between wide or narrow:
    // five bits of barcode-1 (high bit first) and two parity bars; a positive code starts with black on white.
    // Noisy: one-pixel stripes beside the code; diagonal: the code runs up to the right, its bars 8 pixels long.
    public static class Frames
    {
        const int W = 640, H = 480, Unit = 6;

        public static void Write(string path) => Png(path, Array.ConvertAll(new byte[W * H], _ => (byte)255));

        public static void Write(string path, int barcode, bool noisy = false, bool diagonal = false)
        {
            // v is the barcode's size less one, and its five bits, high bit first, make bars 1-5
            // wide. For 22: v is 21 (10101), so bars 1, 3 and 5 are wide and ones is 3.
            int v = Math.Abs(barcode) - 1, ones = 0;
            var wide = new bool[9];
            wide[0] = true;
            for (int b = 0; b < 5; b++) if (wide[b + 1] = (v >> (4 - b) & 1) == 1) ones++;
            // Bar 6 is wide when the count of wide data bars is even, and bar 7 is its opposite;
            // bar 8 always stays narrow. For 22, bar 7 is wide.
            wide[6] = ones % 2 == 0;
            wide[7] = !wide[6];
            byte paper = (byte)(barcode > 0 ? 255 : 0);
            var row = new byte[W];
            Array.Fill(row, paper);
            int len = 0;
            foreach (var w in wide) len += w ? 3 * Unit : Unit;
            // Even bars take the ink colour and odd bars stay paper, so five bars of ink sit
            // centred on the frame.
            for (int i = 0, x = (W - len) / 2; i < 9; x += wide[i++] ? 3 * Unit : Unit)
                if (i % 2 == 0) row.AsSpan(x, wide[i] ? 3 * Unit : Unit).Fill((byte)(255 - paper));
            for (int x = 80; noisy && x < (W - len) / 2 - 20; x++) row[x] = row[W - 1 - x] = (byte)(x % 2 * 255);
            var px = new byte[W * H];
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++) px[y * W + x] = !diagonal ? row[x] : Math.Abs(x + y - W / 2 - H / 2) < 8 ? row[W / 2 + (x - y - W / 2 + H / 2) / 2] : paper;
            Png(path, px);
        }

        static void Png(string path, byte[] px)
        {
            var raw = new MemoryStream();
            // leaveOpen keeps raw readable after disposing, which writes the last zlib block.
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
                for (int y = 0; y < H; y++)
                {
                    // Every PNG scanline starts with its filter type, here 0.
                    z.WriteByte(0);
                    z.Write(px, y * W, W);
                }
            using var f = File.Create(path);
            f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            // Width and height are big-endian, and both fit in two bytes. The image is 8-bit
            // greyscale with no interlace.
            Chunk(f, "IHDR", new byte[] { 0, 0, W >> 8, W & 255, 0, 0, H >> 8, H & 255, 8, 0, 0, 0, 0 });
            Chunk(f, "IDAT", raw.ToArray());
            Chunk(f, "IEND", new byte[0]);
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                // This is CRC-32 over the type and data, not the length. 0 - (crc & 1) is all ones
                // exactly when the low bit is set.
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            Big(s, (uint)data.Length);
            s.Write(body);
            Big(s, ~crc);
        }

        static void Big(Stream s, uint v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
    }
}
