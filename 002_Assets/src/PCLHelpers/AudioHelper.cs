/*
 * Byte-array helpers for audio and transport data. They cover GZip compression, raw Deflate
 * decompression, duplicating 16-bit mono samples into stereo, and a lossy pair that turns each
 * 16-bit sample into one byte and back. CompressData and DecompressData return their input
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace RenvaLia.PCLHelpers
{
    public static class AudioHelper
    {
        public static byte[] CompressGZip(byte[] data)
        {
            // The output stream is left open so ToArray can still read it after the GZip stream is
            // disposed.
            var outputStream = new MemoryStream();
            // Disposing the GZip stream flushes the last compressed block and the footer, so
            // ToArray must come after this block.
            using (var gzipStream = new GZipStream(outputStream, CompressionLevel.Optimal))
            {
                gzipStream.Write(data, 0, data.Length);
            }
            return outputStream.ToArray();
        }

        public static byte[] CompressData(byte[] data)
        {
            return data;
        }

        public static byte[] DecompressData(byte[] data)
        {
            return data;
        }

        /// <summary>
        /// Expects raw Deflate data with no GZip or zlib header; the whole result is buffered in
        /// memory.
        /// </summary>
        public static byte[] DecompressDeflate(byte[] data)
        {
            MemoryStream instream = new MemoryStream(data);
            MemoryStream outstream = new MemoryStream();

            using (var deflateStream = new DeflateStream(instream, CompressionMode.Decompress))
            {
                deflateStream.CopyTo(outstream);
            }
            return outstream.ToArray();
        }

        /// <summary>
        /// Each 16-bit sample is written twice, once per channel, so the output is twice the input
        /// length. With an odd length the last byte is skipped and the two final output bytes stay
        /// zero.
        /// </summary>
        public static byte[] MonoToStereo(byte[] data)
        {
            byte[] decodedData = new byte[data.Length * 2];
            int outIndex = 0;
            for (int i = 0; i < data.Length - 1; i += 2)
            {
                decodedData[outIndex + 0] = data[i + 0];
                decodedData[outIndex + 1] = data[i + 1];
                decodedData[outIndex + 2] = data[i + 0];
                decodedData[outIndex + 3] = data[i + 1];
                outIndex = outIndex + 4;
            }
            return decodedData;
        }

        

        /// <summary>
        /// Halves the size: each pair of bytes is read as an Int16 in machine byte order and
        /// reduced to one byte. A trailing odd byte is ignored.
        /// </summary>
        public static byte[] Compress(byte[] data)
        {
            byte[] compData = new byte[data.Length / 2];
            for (int x = 0; x < compData.Length; x++)
            {
                compData[x] = CompressBytes(BitConverter.ToInt16(data, x * 2));
            }
            return compData;
        }


        public static byte[] Decompress(byte[] data)
        {
            byte[] decompData = new byte[data.Length * 2];
            for (int i = 0; i < data.Length; i++)
            {
                byte[] sampleBytes = BitConverter.GetBytes(DecompressBytes(data[i]));
                decompData[i*2] = sampleBytes[0];
                decompData[i*2 + 1] = sampleBytes[1];
            }
            return decompData;
        }

        /// <summary>
        /// Example: 511 gives (512/256)-1 = 1, and the low byte 1 is kept. DecompressBytes(1) gives
        /// (2*256)-1 = 511 again; values in between collapse onto the same byte.
        /// </summary>
        private static byte CompressBytes(Int16 s)
        {
            return BitConverter.GetBytes((Int16)(((s + 1) / 256) - 1))[0];
        }


        private static Int16 DecompressBytes(byte b)
        {
            return (Int16)(((b + 1) * 256) - 1);
        }

        /// <summary>
        /// getByte1 returns the low byte and getByte2 the high byte of the sample.
        /// </summary>
        public static byte getByte1(Int16 s)
        {
            return (byte)s;
        }

        public static byte getByte2(Int16 s)
        {
            return (byte)(s >> 8);
        }
    }
}
