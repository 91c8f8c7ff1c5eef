/*
 * One frame of an APNG as a plain PNG: the shared IHDR with the frame's own width and height from
 * its fcTL, the chunks shared before the first data (PLTE, tRNS...), the frame's IDAT chunks and
 * the shared IEND. ToStream writes them out as a whole PNG file that Bitmap.FromStream can decode.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VallaFen {
    /// <summary>
    /// Image PNG contenue dans une animation APNG
    /// </summary>
    internal class PNG {
        private static byte[] signature = { 0x89, 80, 78, 71, 13, 10, 0x1a, 10 };

        public IHDRChunk IHDR { get; set; }

        public fcTLChunk FCTL { get; set; }

        public List<APNGChunk> Ancillary { get; set; }

        public List<IDATChunk> IDAT { get; } = new List<IDATChunk>();

        public IENDChunk IEND { get; set; }

        public Stream ToStream() {
            MemoryStream stream = new MemoryStream();
            stream.Write(signature, 0, signature.Length);
            // Width and height follow the sequence number in the fcTL data.
            byte[] ihdr = (byte[])IHDR.ChunkData.Clone();
            Array.Copy(FCTL.ChunkData, 4, ihdr, 0, 8);
            new APNGChunk(IHDRChunk.NAME, ihdr).WriteTo(stream);
            foreach (APNGChunk chunk in Ancillary) {
                chunk.WriteTo(stream);
            }
            foreach (IDATChunk idat in IDAT) {
                idat.WriteTo(stream);
            }
            IEND.WriteTo(stream);
            stream.Position = 0;
            return stream;
        }
    }
}
